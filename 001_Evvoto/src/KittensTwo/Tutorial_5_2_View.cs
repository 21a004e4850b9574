/*
 * Initialize shows the localized text and, unlike most steps, never sets IsMandatory.
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_5_2_View : Tutorial_View
	{
		[Inject]					public TutorialSignals.Tutorial_5_2_Closed 	Tutorial_5_2_ClosedSignal	{ get; set;}

		public void Initialize()
		{
			this.ShowText (Language.Get ("Tutorial_5_2_Text"));
		}

		/// <summary>
		/// The closed signal is dispatched before the base Close runs, so its listeners act first.
		/// </summary>
		public override void Close ()
		{
			this.Tutorial_5_2_ClosedSignal.Dispatch ();
			base.Close ();
		}
	}
}
