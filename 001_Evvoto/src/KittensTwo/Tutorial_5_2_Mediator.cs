/*
 * Only initializes the view on registration. It subscribes to no signal, so nothing in this
 * mediator closes the view.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_5_2_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_5_2_View		View {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
		}

	}
}
