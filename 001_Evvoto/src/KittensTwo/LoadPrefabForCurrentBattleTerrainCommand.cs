/*
 * Instantiates the battle terrain. It finds the scene object named BattleView; unless UseSimpleBG
 * is set, it loads the terrain prefab named after the current region code and asserts that it
 * holds TerrainSettings. Otherwise it loads the simple battle terrain prefab.
 */
namespace Evvoto.KittensTwo
{
	using UnityEngine;
	using strange.extensions.command.impl;
	using Evvoto.Framework;
	
	public class LoadPrefabForCurrentBattleTerrainCommand : Command
	{
		[Inject] public IGameObjectsFactory Factory { get; set; }
		[Inject] public IWorld World { get; set; }

		public override void Execute()
		{
			BFDebug.AssertNotNull(World, null);
			BFDebug.AssertNotNull(Factory, null);

			// Needs an active object named exactly "BattleView" with a BattleView component; if
			// Find returns null, the GetComponent call throws.
			BattleView battleView = GameObject.Find("BattleView").GetComponent<BattleView>();

			if (!battleView.UseSimpleBG)
			{
				//this bit loads the terrain prefab for the region you're currently in
				string prefabName = Evvoto.Framework.Path.ForRegionPrefabs("Terrain Battle Region " + World.CurrentRegion.Code);
			
				// The instance is named with the same region code, for example "Region Terrain "
				// followed by the code.
				GameObject terrainGo = Factory.InstantiatePrefab(prefabName, "Region Terrain " + World.CurrentRegion.Code);
				BFDebug.AssertNotNull(terrainGo, null);

				// The search covers children as well, so TerrainSettings may sit anywhere below
				// the prefab root.
				TerrainSettings terrainSettings = terrainGo.GetComponentInChildren<TerrainSettings>();
				BFDebug.AssertNotNull(terrainSettings, null);
			}
			else
			{
				//this bit loads the simple terrain
				string prefabName = Evvoto.Framework.Path.ForRegionPrefabs("Simple Battle Terrain");
			
				Factory.InstantiatePrefab(prefabName, null);
			}

		}
	}
}
