/*
 * Turns a worn bread code into a bread prefab attached to a kitten's head. Awake builds a table
 * from each CosmeticBreadType to the name that the prefab's name is built from. CreateBread uses
 * that table, so Awake must run before it. CreateBread converts the code to a type, loads and
 * instantiates the prefab, and hangs it on the head bone through CosmeticBreadView.Initiate. It
 * then gives the returned MeshDefinition to the KittenBody, so the body's mesh definitions include
 * the bread.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;
	using System.Collections.Generic;
	using UnityEngine;

	public class CosmeticBreadSpawner : InjectedView
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Public
		///////////////////////////////////////////////////////////////////////////////////////////

		public CosmeticBreadSpawner()
		{
		}

		/// <summary>
		/// Calls base.Awake first so the injected view finishes its own setup, then fills the name
		/// table that CreateBread depends on.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			// The table is rebuilt on every Awake, and the order of entries does not matter. A
			// CosmeticBreadType with no entry here makes the indexer in CreateBread throw
			// KeyNotFoundException.
			CosmeticBreadDictionary = new Dictionary<CosmeticBreadType, string>();
			CosmeticBreadDictionary[CosmeticBreadType.Almond_Cookie] = "Almond Cookie";
			CosmeticBreadDictionary[CosmeticBreadType.Anpan] = "Anpan";
			CosmeticBreadDictionary[CosmeticBreadType.Azuki_Taiyaki] = "Azuki Taiyaki";
			CosmeticBreadDictionary[CosmeticBreadType.Ham_Croissant] = "Ham Croissant";
			CosmeticBreadDictionary[CosmeticBreadType.Bacon_Pancake] = "Bacon Pancake";
			CosmeticBreadDictionary[CosmeticBreadType.Bagel] = "Bagel";
			CosmeticBreadDictionary[CosmeticBreadType.Banana_Bread] = "Banana Bread";
			CosmeticBreadDictionary[CosmeticBreadType.Banana_Cream_Pie] = "Banana Cream Pie";
			CosmeticBreadDictionary[CosmeticBreadType.Banana_Pancake] = "Banana Pancake";
			CosmeticBreadDictionary[CosmeticBreadType.Banana_Waffle] = "Banana Waffle";
			CosmeticBreadDictionary[CosmeticBreadType.Berry_Tart] = "Berry Tart";
			CosmeticBreadDictionary[CosmeticBreadType.Blueberry_Bagel] = "Blueberry Bagel";
			CosmeticBreadDictionary[CosmeticBreadType.Blueberry_Pancake] = "Blueberry Pancake";
			CosmeticBreadDictionary[CosmeticBreadType.Blueberry_Turnover] = "Blueberry Turnover";
			CosmeticBreadDictionary[CosmeticBreadType.Bread] = "Bread";
			CosmeticBreadDictionary[CosmeticBreadType.Cheese_Bagel] = "Cheese Bagel";
			CosmeticBreadDictionary[CosmeticBreadType.Cheese_Cake] = "Cheese Cake";
			CosmeticBreadDictionary[CosmeticBreadType.Cheese_Danish] = "Cheese Danish";
			CosmeticBreadDictionary[CosmeticBreadType.Cheese_Pizza] = "Cheese Pizza";
			CosmeticBreadDictionary[CosmeticBreadType.Chocolate_Chip_Cookie] = "Chocolate Chip Cookie";
			CosmeticBreadDictionary[CosmeticBreadType.Chocolate_Danish] = "Chocolate Danish";
			CosmeticBreadDictionary[CosmeticBreadType.Chocolate_Taiyaki] = "Chocolate Taiyaki";
			CosmeticBreadDictionary[CosmeticBreadType.Cinnamon_Bagel] = "Cinnamon Bagel";
			CosmeticBreadDictionary[CosmeticBreadType.Cinnamon_Bun] = "Cinnamon Bun";
			CosmeticBreadDictionary[CosmeticBreadType.Cinnamon_Waffle] = "Cinnamon Waffle";
			CosmeticBreadDictionary[CosmeticBreadType.Coconut_Brownie] = "Coconut Brownie";
			CosmeticBreadDictionary[CosmeticBreadType.Coconut_Macaroon] = "Coconut Macaroon";
			CosmeticBreadDictionary[CosmeticBreadType.Coconut_Waffle] = "Coconut Waffle";
			CosmeticBreadDictionary[CosmeticBreadType.Almond_Croissant] = "Almond Croissant";
			CosmeticBreadDictionary[CosmeticBreadType.Curry_Naan] = "Curry Naan";
			CosmeticBreadDictionary[CosmeticBreadType.Custard_Taiyaki] = "Custard Taiyaki";
			CosmeticBreadDictionary[CosmeticBreadType.Kare_Pan] = "Kare Pan";
			CosmeticBreadDictionary[CosmeticBreadType.Korokke_Pan] = "Korokke Pan";
			CosmeticBreadDictionary[CosmeticBreadType.Melon_Pan] = "Melon Pan";
			CosmeticBreadDictionary[CosmeticBreadType.Nutty_Fudge_Brownie] = "Nutty Fudge Brownie";
			CosmeticBreadDictionary[CosmeticBreadType.Onion_Bun] = "Onion Bun";
			CosmeticBreadDictionary[CosmeticBreadType.Onion_Naan] = "Onion Naan";
			CosmeticBreadDictionary[CosmeticBreadType.Onion_Paratha] = "Onion Paratha";
			CosmeticBreadDictionary[CosmeticBreadType.Pancake] = "Pancake";
			CosmeticBreadDictionary[CosmeticBreadType.Pepperoni_Pizza] = "Pepperoni Pizza";
			CosmeticBreadDictionary[CosmeticBreadType.Pita_Bread] = "Pita Bread";
			CosmeticBreadDictionary[CosmeticBreadType.Pork_Bun] = "Pork Bun";
			CosmeticBreadDictionary[CosmeticBreadType.Pot_Pie] = "Pot Pie";
			CosmeticBreadDictionary[CosmeticBreadType.Potato_Bread] = "Potato Bread";
			CosmeticBreadDictionary[CosmeticBreadType.Pumpkin_Cheesecake] = "Pumpkin Cheesecake";
			CosmeticBreadDictionary[CosmeticBreadType.Pumpkin_Cookie] = "Pumpkin Cookie";
			CosmeticBreadDictionary[CosmeticBreadType.Quiche] = "Quiche";
			CosmeticBreadDictionary[CosmeticBreadType.Raisin_Bread] = "Raisin Bread";
			CosmeticBreadDictionary[CosmeticBreadType.Red_Bean_Bread] = "Red Bean Bread";
			CosmeticBreadDictionary[CosmeticBreadType.Double_Chocolate_Brownie] = "Double Chocolate Brownie";
			CosmeticBreadDictionary[CosmeticBreadType.Sausage_Roll] = "Sausage Roll";
			CosmeticBreadDictionary[CosmeticBreadType.Sesame_Bagel] = "Sesame Bagel";
			CosmeticBreadDictionary[CosmeticBreadType.Sesame_Bun] = "Sesame Bun";
			CosmeticBreadDictionary[CosmeticBreadType.Sesame_Cookie] = "Sesame Cookie";
			CosmeticBreadDictionary[CosmeticBreadType.Sesame_Taiyaki] = "Sesame Taiyaki";
			CosmeticBreadDictionary[CosmeticBreadType.Spanakopita] = "Spanakopita";
			CosmeticBreadDictionary[CosmeticBreadType.Steamed_Red_Bean_Bun] = "Steamed Red Bean Bun";
			CosmeticBreadDictionary[CosmeticBreadType.Steamed_Bun] = "Steamed Bun";
			CosmeticBreadDictionary[CosmeticBreadType.Strawberry_Danish] = "Strawberry Danish";
			CosmeticBreadDictionary[CosmeticBreadType.Strawberry_Pancake] = "Strawberry Pancake";
			CosmeticBreadDictionary[CosmeticBreadType.Swirled_Brownie] = "Swirled Brownie";
			CosmeticBreadDictionary[CosmeticBreadType.Veggie_Pizza] = "Veggie Pizza";
			CosmeticBreadDictionary[CosmeticBreadType.Waffle] = "Waffle";
		}
		private Dictionary<CosmeticBreadType, string> CosmeticBreadDictionary { get; set; }

		/// <summary>
		/// Does nothing for a code of 0. Otherwise it spawns exactly one bread object for each
		/// call, so calling it twice with the same code attaches two breads and adds two
		/// definitions to the body.
		/// </summary>
		public void CreateBread(uint breadCode, KittenBody kittenBody)
		{
			if (breadCode > 0)
			{
				//Bread will only spawn if it's actually worn (which means the code is greater than 0)
				CosmeticBreadType breadType = (CosmeticBreadType)(int)(breadCode - 20000u);
				// The asset name is "CB " followed by the display name, so Anpan becomes "CB
				// Anpan" before Path.ForCosmeticBreadPrefab turns it into a path. Resources.Load
				// only finds assets placed under a Resources folder.
				string breadPath = Path.ForCosmeticBreadPrefab("CB " + CosmeticBreadDictionary[breadType]);
				GameObject breadObject = Resources.Load(breadPath) as GameObject;
				Debug.Log(breadPath);
				// Instantiate makes a scene copy of the loaded prefab. The prefab's root must
				// carry a CosmeticBreadView, or GetComponent returns null.
				GameObject breadObj = Instantiate(breadObject) as GameObject;
				CosmeticBreadView bread = breadObj.GetComponent<CosmeticBreadView>();
				// Transform.Find with a slash-separated path walks child names level by level from
				// the kitten's root down to the head bone. Renaming or reordering any bone in that
				// chain makes Find return null.
				Transform parentObject = kittenBody.transform.Find("PIVOT" + "/BONE_core" + "/BONE_spine_0" + "/BONE_spine_1" + "/BONE_neck" + "/BONE_head");
				HeadType headType = kittenBody.HeadType;
				// Initiate parents the bread to the head bone and applies the prefab's offsets.
				// The head type decides whether an extra shift is added.
				MeshDefinition def = bread.Initiate(parentObject.transform, headType);
				// Passes the bread's mesh definition to the body so it is included in the body's
				// mesh definitions.
				kittenBody.AddCosmeticBreadMeshToDefinitions(def);
			}
		}
	}
}
