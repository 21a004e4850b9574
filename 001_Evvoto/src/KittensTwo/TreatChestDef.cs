/*
 * Describes a treat chest as loot, storing a region code and a list of treat codes. AddToInventory
 * adds each listed treat through the loot factory, while ForceOpen draws one to three random
 * treats. TryToOpen calls ForceOpen only after a drop-chance roll that depends on how many chests
 * the current region has opened without treats. The loot factory, world and treat instances are
 * fetched from InstanceProvider on each access.
 */
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class TreatChestDef : GameEntityDef, ILoot
    {
        //PROPERTIES
        //------------------------------------------------------------------

        public RegionDef RegionDef
        {
            get { return DefinitionsContainer.DefinitionWithCode<RegionDef>(Region); }
        }
        
        [SerializedBasicType]
        public int Region { get; private set; }
        
        [SerializedBasicType]
        public List<uint> Treats { get; private set; }
        
        public uint RequiredLevel { get { return 0; } }
        
        private ILootFactory LootFactory { get { return InstanceProvider.GetInstance<ILootFactory>(); } }
        
        private IWorld World { get { return InstanceProvider.GetInstance<IWorld>(); } }
        
        public string Title { get { return "Chest"; } }
        
        public float DropRate { get { return 1; } }
        
        public string IconName
        {
            get 
            {
                // For example, Code 110003 gives "chest_3".
                int chestCode = (this.Code - 110000);
                return "chest_" + chestCode; 
            }
        }
        //------------------------------------------------------------------
        
        //METHODS
        //------------------------------------------------------------------
        public void AddToInventory(IInventory inventory)
        {
            foreach (uint treatCodeToAdd in Treats)
            {
                inventory.AddLoot(LootFactory.LootWithCode(treatCodeToAdd));
            }
        }
        
        public List<ILoot> TryToOpen()
        {
            List<ILoot> openedTreats= new List<ILoot>();
            // Range(0, 100) on ints yields 0 to 99, so a drop rate of N gives an N percent chance.
            // A failed roll returns an empty list, not null.
            if (UnityEngine.Random.Range(0, 100) < CalculateDropRate)
            {
                openedTreats = this.ForceOpen();
            }
            
            return openedTreats;
        }

        public List<ILoot> ForceOpen()
        {
            List<ILoot> openedTreats= new List<ILoot>();
            int toGive = UnityEngine.Random.Range(0, 100);
            int treatsToOpen = 1;

            // toGive 76–99 (24 values) opens three treats, 26–75 (50 values) opens two, and 0–25
            // (26 values) opens one.
            if (toGive > 75)
            {
                treatsToOpen = 3;
            }
            else if (toGive > 25)
            {
                treatsToOpen = 2;
            }
            
            for (int t = 0; t < treatsToOpen; t++)
            {
                ITreat opened = InstanceProvider.GetInstance<ITreat>();
                // Each treat is drawn independently with repeats allowed, so one chest can give
                // the same code twice. Treats must not be empty, or the index is out of range.
                opened.Code = (int)Treats[UnityEngine.Random.Range(0, Treats.Count)];
                openedTreats.Add(opened);
            }
            
            return openedTreats;
        }
        
        //------------------------------------------------------------------
        //HELPER METHODS
        //------------------------------------------------------------------        
        private uint CalculateDropRate
        {
            get 
            {            
                uint dropRate = Constants.Kitten.TreatDropRateFirst;
                uint regionChestsWithoutTreats = World.CurrentRegion.ChestsOpenedWithoutTreats;
                // No chests opened without treats uses the first rate, exactly one uses the
                // second, and two or more use the third.
                if (regionChestsWithoutTreats == 1)
                {
                    dropRate = Constants.Kitten.TreatDropRateSecond;
                }
                else if (regionChestsWithoutTreats > 1)
                {
                    dropRate = Constants.Kitten.TreatDropRateThird;
                }
                
                return dropRate;
            }
        }
        
        public Texture[] ChestTextures
        {
            get
            {
                string[] regions = { "Chest Region 1", "Chest Region 2", "Chest Region 3", "Chest Region 4", "Chest Region 5", "Chest Region 6"};
                // Region codes map to names by offset: Region 120001 picks "Chest Region 1", and
                // only 120001 to 120006 fall inside the array. The first two textures are the
                // region's and the third is "Gold", all loaded again on every access.
                Texture[] textures = new Texture[] { GetChestTexture(regions[Region - 120001]), GetChestTexture(regions[Region - 120001]), GetChestTexture("Gold") };
                return textures;
            }
        }

        private Texture GetChestTexture(string textureStr)
        {
            string path = Path.ForTreasureChestTexture(textureStr);
            // The as cast yields null when Resources.Load finds nothing at the path.
            Texture texture = Resources.Load(path, typeof(Texture)) as Texture;
            return texture;
        }
    }
}
