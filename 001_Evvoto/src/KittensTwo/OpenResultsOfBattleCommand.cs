namespace Evvoto.KittensTwo
{
	using System;

	/// <summary>
	/// Opens VictoryView by giving its type to the inherited OpenScreenCommand.
	/// </summary>
	public class OpenResultsOfBattleCommand : OpenScreenCommand
	{
		public override Type ScreenType
		{
			get { return typeof(VictoryView); }
		}
	}
}
