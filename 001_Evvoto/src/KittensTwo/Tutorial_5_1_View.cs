/*
 * On Initialize, dispatches the force-open-menu signal, marks the step mandatory and shows the
 * localized "Tutorial_5_1_Text".
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_5_1_View : Tutorial_View
	{
		#region Injects
		[Inject]					public TutorialSignals.ForceOpenMenu	ForceOpenMenuSignal { get; set;}
		#endregion

		public void Initialize()
		{
			this.ForceOpenMenuSignal.Dispatch ();
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_5_1_Text"));
		}
	}
}
