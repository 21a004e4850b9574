/*
 * Draws one table row of five kitten slots side by side. UpdateWithKittens takes the five kittens
 * and five flags in matching order. Each flag turns its slot's selection image on or off. Each
 * slot's small HUD is then set to show the level and filled with its kitten.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class TeamKittenCell : Tacticsoft.TableViewCell
	{
		[SerializeField] protected Image Kitten1Selected;
		[SerializeField] protected Image Kitten2Selected;
		[SerializeField] protected Image Kitten3Selected;
		[SerializeField] protected Image Kitten4Selected;
		[SerializeField] protected Image Kitten5Selected;
		[SerializeField] protected SmallKittenHudView Kitten1HudView;
		[SerializeField] protected SmallKittenHudView Kitten2HudView;
		[SerializeField] protected SmallKittenHudView Kitten3HudView;
		[SerializeField] protected SmallKittenHudView Kitten4HudView;
		[SerializeField] protected SmallKittenHudView Kitten5HudView;
		
		/// <summary>
		/// Argument n pairs with flag n and with slot n of the serialized fields.
		/// </summary>
		public void UpdateWithKittens(IKitten k1, IKitten k2, IKitten k3, IKitten k4, IKitten k5, 
			bool k1selected, bool k2selected, bool k3selected, bool k4selected, bool k5selected)
		{
			Kitten1Selected.gameObject.SetActive(k1selected);
			Kitten2Selected.gameObject.SetActive(k2selected);
			Kitten3Selected.gameObject.SetActive(k3selected);
			Kitten4Selected.gameObject.SetActive(k4selected);
			Kitten5Selected.gameObject.SetActive(k5selected);
			
			// ShowLevel is set on every HUD before any of them is filled with its kitten.
			Kitten1HudView.ShowLevel = true;
			Kitten2HudView.ShowLevel = true;
			Kitten3HudView.ShowLevel = true;
			Kitten4HudView.ShowLevel = true;
			Kitten5HudView.ShowLevel = true;
			Kitten1HudView.UpdateWithKittenInfo(k1);
			Kitten2HudView.UpdateWithKittenInfo(k2);
			Kitten3HudView.UpdateWithKittenInfo(k3);
			Kitten4HudView.UpdateWithKittenInfo(k4);
			Kitten5HudView.UpdateWithKittenInfo(k5);
		}
	}
}
