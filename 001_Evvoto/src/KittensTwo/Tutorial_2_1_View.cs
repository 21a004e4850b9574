namespace Evvoto.KittensTwo
{
	using UnityEngine;
	
	/// <summary>
	/// Tutorial step that fills the first player kitten's energy, shows mandatory text and pauses
	/// the game until closed; it closes at once if that kitten's ultimate is already ready.
	/// </summary>
	public class Tutorial_2_1_View : Tutorial_View
	{
		[Inject] public IBattle Battle { get; set; }

		public void Initialize()
		{
			if (Battle.PlayerTeam.Kittens[0].IsReadyToUltimateAttack)
			{
				Close();
				return;
			}
			
			Battle.PlayerTeam.Kittens[0].ReceiveEnergy(9999);
			Battle.PlayerTeam.Kittens[0].ReceiveEnergy(1);

			IsMandatory = true;

			Text = Language.Get("Tutorial_2_1_Text");
			TextLabel.text = Text;

			// Freezes game time so nothing moves while the player reads; Close sets it back to 1
			// before the base close.
			Time.timeScale = 0f;
		}
		
		public override void Close()
		{
			Time.timeScale = 1f;
			base.Close();
		}
	}
}
