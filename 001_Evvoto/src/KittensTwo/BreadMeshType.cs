namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The shape of a bread's mesh, which sets its icon's scale, offset and orientation.
    /// </summary>
    public enum BreadMeshType
    {
        BREAD,
        PIZZA,
        TAIYAKI,
        QUICHE,
        BUN,
        CAKE,
        STEAMED_BUN,
        CROISSANT,
        PANCAKE,
        BAGEL,
        BROWNIE,
        WAFFLE,
        POT_PIE,
        SQUARE_WAFFLE,
        SAUSAGE_ROLL,
        COOKIE,
        NAAN,
    }
}
