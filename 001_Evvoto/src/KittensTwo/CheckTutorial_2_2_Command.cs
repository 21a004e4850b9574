/*
 * Passes tutorial numbers 2 and 2 and the Tutorial_2_2_View type to the inherited CheckTutorial.
 */
namespace Evvoto.KittensTwo
{
	public class CheckTutorial_2_2_Command : CheckTutorial_Command
	{
		public override void Execute()
		{
			// Intro of Tutorial_2_2_View
			CheckTutorial(2, 2, typeof(Tutorial_2_2_View));
		}
	}
}
