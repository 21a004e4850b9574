namespace Evvoto.KittensTwo
{
	/// <summary>
	/// The animated kitten of the squad screen, whose Kitten the screen reads to dress it.
	/// </summary>
	public class SquadAnimatedKittenFX : AnimatedKittenFX
	{
	}
}
