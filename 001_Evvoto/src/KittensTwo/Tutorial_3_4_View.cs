/*
 * On Initialize, dispatches the force-open-menu signal, marks the step mandatory and shows the
 * localized "Tutorial_3_4_Text".
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_4_View : Tutorial_View
	{
		[Inject]					public TutorialSignals.ForceOpenMenu	ForceOpenMenuSignal { get; set;}

		public void Initialize()
		{
			this.ForceOpenMenuSignal.Dispatch ();
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_3_4_Text"));
		}
	}
}
