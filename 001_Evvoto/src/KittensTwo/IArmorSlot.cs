namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The armor equipped in one numbered slot of a kitten.
    /// </summary>
    public interface IArmorSlot
    {
        IArmor Armor { get; set; }

        uint Slot { get; set; }
    }
}
