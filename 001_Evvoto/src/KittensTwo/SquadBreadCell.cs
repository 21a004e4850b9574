/*
 * Table row showing five bread slots. UpdateWithBreads gives each BreadView one consecutive bread
 * index plus the kitten being viewed, which lets SquadBreadsView lay out breads five per row.
 */
using UnityEngine.UI;
using Tacticsoft;
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class SquadBreadCell : TableViewCell
	{
		[SerializeField]
		private BreadView BreadView1;
		[SerializeField]
		private BreadView BreadView2;
		[SerializeField]
		private BreadView BreadView3;
		[SerializeField]
		private BreadView BreadView4;
		[SerializeField]
		private BreadView BreadView5;

		public void UpdateWithBreads(uint bread1, uint bread2, uint bread3, uint bread4, uint bread5, IKitten k)
		{
			BreadView1.UpdateWith(bread1, k);
			BreadView2.UpdateWith(bread2, k);
			BreadView3.UpdateWith(bread3, k);
			BreadView4.UpdateWith(bread4, k);
			BreadView5.UpdateWith(bread5, k);
		}
	}
}
