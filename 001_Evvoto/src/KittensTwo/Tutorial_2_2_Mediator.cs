namespace Evvoto.KittensTwo
{
	using strange.extensions.mediation.impl;
	
	/// <summary>
	/// Initializes the Tutorial_2_2_View when the mediator registers; removal only calls the base.
	/// </summary>
	public class Tutorial_2_2_Mediator : EventMediator
	{
		[Inject] public Tutorial_2_2_View View { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

			View.Initialize();
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
		}
	}
}
