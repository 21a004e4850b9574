/*
 * Fills a chest info panel for the world's current region. It finds the treat chest definition
 * whose region matches the current region code, then sets the localized chest label, the chest
 * icon and five kitten icons from that definition. ChestInfoMediator calls Initialize when it
 * registers.
 */
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class ChestInfoView : Evvoto.Framework.InjectedView
    {
        [SerializeField] private Text ChestLabel;
        [SerializeField] private BFSprite ChestIcon;

        [SerializeField] private BFSprite KittenIcon1;
        [SerializeField] private BFSprite KittenIcon2;
        [SerializeField] private BFSprite KittenIcon3;
        [SerializeField] private BFSprite KittenIcon4;
        [SerializeField] private BFSprite KittenIcon5;

        [Inject]
        public IWorld World { get; set; }

        [Inject]
        public Evvoto.Framework.IDefinitionsContainer DefinitionsContainer { get; set; }

        public void Initialize()
        {
            var treasureChest = DefinitionsContainer.AllDefinitions<TreatChestDef>().Find(c => c.Region == World.CurrentRegion.Code);
            // The label key is "Chest_" plus the region number, so region 3 reads "Chest_3".
            ChestLabel.text = Language.Get("Chest_" + treasureChest.RegionDef.RegionNumber);
            ChestIcon.ReloadWithName(treasureChest.IconName);

            // Each icon name is "kitten_" plus the treat value padded to two digits, so treat 7
            // loads "kitten_07"; the chest must list at least five treats for Treats[4] to exist.
            KittenIcon1.ReloadWithName("kitten_" + treasureChest.Treats[0].ToString("00"));
            KittenIcon2.ReloadWithName("kitten_" + treasureChest.Treats[1].ToString("00"));
            KittenIcon3.ReloadWithName("kitten_" + treasureChest.Treats[2].ToString("00"));
            KittenIcon4.ReloadWithName("kitten_" + treasureChest.Treats[3].ToString("00"));
            KittenIcon5.ReloadWithName("kitten_" + treasureChest.Treats[4].ToString("00"));
        }
    }
}
