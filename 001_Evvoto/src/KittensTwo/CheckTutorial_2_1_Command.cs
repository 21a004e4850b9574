/*
 * Passes tutorial numbers 2 and 1 and the Tutorial_2_1_View type to the inherited CheckTutorial.
 */
namespace Evvoto.KittensTwo
{
	public class CheckTutorial_2_1_Command : CheckTutorial_Command
	{
		public override void Execute()
		{
			// Intro of Tutorial_2_1_View
			CheckTutorial(2, 1, typeof(Tutorial_2_1_View));
		}
	}
}
