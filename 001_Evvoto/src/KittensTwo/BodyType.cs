namespace Evvoto.KittensTwo
{
    /// <summary>
    /// A kitten's body mesh, in the order of Constants.Kitten.Transforms.GetBodyMeshName; prefabs store it as its number.
    /// </summary>
    public enum BodyType
    {
        SHORT_HAIR,
        BOBCAT,
        STOCKY,
        MEDIUM_HAIR,
        LONG_HAIR_MANE,
        SKINNY,
        LONG_HAIR_MANE_FLUFFY_TAIL,
        NO_TAIL,
        MAINE_COON,
        SHORT_HAIR_FLUFFY_TAIL,
        MUNCHKIN,
    }
}
