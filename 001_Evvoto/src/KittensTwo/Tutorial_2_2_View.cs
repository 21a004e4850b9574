namespace Evvoto.KittensTwo
{
	using UnityEngine;
	using UnityEngine.UI;
	
	/// <summary>
	/// Tutorial step that fades the chest background in from transparent, spins it slowly and shows
	/// its text; closing dispatches Check_Tutorial_2_3 before the base close.
	/// </summary>
	public class Tutorial_2_2_View : Tutorial_View
	{
		[SerializeField] public RectTransform ImgChestBg;

		[Inject] public TutorialSignals.Check_Tutorial_2_3 SignalCheck_Tutorial_2_3 { get; set; }

		public void Initialize()
		{
			Color chestBgColor = new Color(1f, 1f, 1f, 0f);
			ImgChestBg.GetComponent<Image>().color = chestBgColor;
			LeanTween.color(ImgChestBg, Color.white, .8f); 
			// 36000 degrees over 200 s is a steady 180 degrees per second.
			LeanTween.rotate(ImgChestBg, 36000, 200);
	        
			ShowText(Language.Get("Tutorial_2_2_Text"));
		}
		
		public override void Close()
		{
			// Dispatching before base.Close lets the next tutorial check run as this view closes.
			SignalCheck_Tutorial_2_3.Dispatch();

			base.Close();
		}
	}
}
