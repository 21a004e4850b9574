namespace Evvoto.KittensTwo
{
	using System;

	/// <summary>
	/// Opens DefeatedView by giving its type to the inherited OpenScreenCommand.
	/// </summary>
	public class OpenDefeatOfBattleCommand : OpenScreenCommand
	{
		public override Type ScreenType
		{
			get { return typeof(DefeatedView); }
		}
	}
}
