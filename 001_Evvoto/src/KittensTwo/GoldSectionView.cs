/*
 * Hands each gold bundle to the gold item view at the same position.
 */
using System.Collections.Generic;
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class GoldSectionView : InjectedView
    {
        #region UI components

        [SerializeField]
        private List<GoldItemView> GoldItemViews;

        #endregion

        public void UpdateWithGoldBundles(List<IGoldBundle> items)
        {
            BFDebug.AssertNotNull(items);
            BFDebug.Assert(items.Count > 0);

            // Stops at the shorter list, so extra views keep their previous content and extra
            // bundles are not shown. With 4 views and 3 bundles, the fourth view is left
            // untouched.
            for (var index = 0; index < GoldItemViews.Count && index < items.Count; index++)
            {
                GoldItemViews[index].UpdateWithGold(items[index]);
            }
        }
    }
}
