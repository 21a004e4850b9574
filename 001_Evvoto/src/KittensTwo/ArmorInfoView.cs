/*
 * Shows the icon of an armor definition, named from the armor's code, and leaves the icon as it
 * was when given null.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ArmorInfoView : InjectedView
    {
        #region Editable properties
        [SerializeField]
        public BFButtonSpriteLoader IconLoader;

        #endregion
        #region Properties
        private ArmorDef Armor;
        #endregion
        #region Editable references
        #endregion
        public void Initialize()
        {
        }

        public void UpdateWithArmor(ArmorDef armor)
        {
            Armor = armor;

            if (this.Armor != null)
            {
                IconLoader.AssetName = "armor_" + armor.Code;
                IconLoader.ReloadAsset();
            }
        }

        /// <summary>
        /// Tapping only writes a trace through BFDebug; no screen is opened here.
        /// </summary>
        public void ArmorInfo()
        {
            BFDebug.Trace();
        }
    }
}
