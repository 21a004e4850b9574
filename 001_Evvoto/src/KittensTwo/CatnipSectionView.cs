/*
 * Fills a fixed set of catnip tiles from a list of bundles: every tile is hidden first, then tiles
 * are shown for as many bundles as both lists allow.
 */
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class CatnipSectionView : InjectedView {
		[SerializeField] private List<CatnipItemView> CatnipViews;

		public void UpdateWithItems(List<CatnipBundle> items) {
			BFDebug.AssertNotNull(items);
			BFDebug.Assert(items.Count > 0);

			foreach (CatnipItemView view in CatnipViews) {
				view.Visible = false;
			}

			// Example: with 4 tiles and 3 bundles, the fourth tile stays hidden; with 5 bundles
			// and 4 tiles, the fifth bundle is dropped.
			for (int i = 0; i < CatnipViews.Count && i < items.Count; i++) {
				CatnipBundle item = items[i];
				CatnipViews[i].Visible = true;
				CatnipViews[i].UpdateWithItem(item);
			}
		}
	}
}
