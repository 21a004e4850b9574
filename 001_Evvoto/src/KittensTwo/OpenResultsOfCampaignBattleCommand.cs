namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Gives the scene name "CampaignResults" to the inherited OpenSceneCommand.
	/// </summary>
	public class OpenResultsOfCampaignBattleCommand : OpenSceneCommand
	{
		protected override string SceneName
		{
			get { return "CampaignResults"; }
		}
	}	
}
