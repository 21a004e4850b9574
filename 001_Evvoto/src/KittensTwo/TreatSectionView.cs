/*
 * Shows up to one treat item per configured item view: every view is hidden, then views are shown
 * and filled in order. With 4 views and 6 items only the first 4 items appear; with 2 items the
 * last 2 views stay hidden.
 */
using System.Collections.Generic;
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class TreatSectionView : Evvoto.Framework.InjectedView
	{
        [SerializeField]
        private List<MerchantTreatItemView> ItemViews;

        public void UpdateWithTreats(List<ITreatMerchantItem> items)
        {
            BFDebug.AssertNotNull(items);
            BFDebug.Assert(items.Count > 0);
            
            foreach(MerchantTreatItemView item in ItemViews)
            {
                item.Visible = false;
            }

            for(int i = 0; i < ItemViews.Count && i < items.Count; i++)
            {
                ITreatMerchantItem item = items[i];
                ItemViews[i].Visible = true;
                ItemViews[i].UpdateWithItem(item);
            }
        }

    }
}
