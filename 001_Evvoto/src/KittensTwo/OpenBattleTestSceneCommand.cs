/*
 * Opens the scene named "BattleTest" through the base scene-opening command.
 */
namespace Evvoto.KittensTwo
{
	public class OpenBattleTestSceneCommand : OpenSceneCommand
	{
        protected override string SceneName 
        {
            get
            {
                return "BattleTest";
            }
        }
	}
}
