/*
 * Shows a tutorial step that fades in and spins a chest background and shows localized text, and
 * dispatches BattleOpenChestFailed when closed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo {
	public class Tutorial_2_3_View : Tutorial_View {
		[SerializeField]
		public RectTransform ImgChestBg;

		[Inject]
		public BattleSignals.BattleOpenChestFailed SignalBattleOpenChestFailed { get; set; }


	    public Tutorial_2_3_View() {
	    }


		public void Initialize() {
			// Starting fully transparent white lets the 0.8 second color tween fade the image in.
			var clearColor = new Color(1, 1, 1, 0);
			ImgChestBg.GetComponent<Image>().color = clearColor;

			LeanTween.color(ImgChestBg, Color.white, 0.8f);
			// 36000 degrees over 200 seconds is a steady 180 degrees per second.
			LeanTween.rotate(ImgChestBg, 36000, 200);

			ShowText(Language.Get("Tutorial_2_2_Text"));
		}


		public override void Close() {
			SignalBattleOpenChestFailed.Dispatch();
            base.Close();
		}
	}
}
