namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Which kittens a buff or debuff skill reaches: its one target, all of the team, or the target and its neighbours.
    /// </summary>
    public enum BuffTargetType
    {
        SINGLE,
        ALL,
        ADJACENT,
    }
}
