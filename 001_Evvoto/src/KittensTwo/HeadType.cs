namespace Evvoto.KittensTwo
{
    /// <summary>
    /// A kitten's head mesh, in the order of Constants.Kitten.Transforms.GetHeadMeshName; prefabs store it as its number.
    /// </summary>
    public enum HeadType
    {
        SHORT_HAIR,
        LONG_HAIR_TUFT,
        FLAT_FACE,
        FOLD_EARS,
        LONG_HAIR,
        SKINNY,
        CURL_EARS,
        MUNCHKIN,
    }
}
