/*
 * Builds the scene objects for the world's current region. It instantiates the basic terrain
 * prefab named after the region code and gives its NodesPathGenerator the main camera and the
 * injected region view. It then instantiates the 2D terrain prefab, parents it under the main
 * camera with a fixed rotation and scale, and renames it. The basic prefab's TerrainSettings call
 * comes last, after the 2D prefab sits under the camera.
 */
using Evvoto.Framework;
using UnityEngine;


namespace Evvoto.KittensTwo
{
    public class LoadPrefabForCurrentRegionCommand : strange.extensions.command.impl.Command
    {
        [Inject]
		public IGameObjectsFactory Factory {get;set;}
		[Inject]
		public IWorld World {get;set;}
		[Inject]
		public RegionView RegionView {get;set;}

		public override void Execute()
		{
			BFDebug.AssertNotNull(World);
			BFDebug.AssertNotNull(RegionView);
			BFDebug.AssertNotNull(Factory);

            var path = Evvoto.Framework.Path.ForRegionPrefabs("Terrain Region Basic " + World.CurrentRegion.Code);

            var regionPrefab = Factory.InstantiatePrefab(path, "Prefab Instance for Region " + World.CurrentRegion.Code);
            BFDebug.AssertNotNull(regionPrefab);

            NodesPathGenerator generator = regionPrefab.GetComponentInChildren<NodesPathGenerator>();
            BFDebug.AssertNotNull(generator);
            generator.Cam = Camera.main;
            generator.RegionView = RegionView; 



            var path2 = Evvoto.Framework.Path.ForRegionPrefabs("Terrain Region 2D " + World.CurrentRegion.Code);

            var regionPrefab2 = Factory.InstantiatePrefab(path2, "Prefab Instance for Region " + World.CurrentRegion.Code);
            BFDebug.AssertNotNull(regionPrefab2);

            float height = 100f;
            // Width keeps a 9:16 ratio to the height: 100 / 16 * 9 = 56.25, and the scale below
            // becomes (100, 56.25, 1), with height on x and width on y.
            float width = (height/16f* 9f);

            regionPrefab2.transform.SetParent(Camera.main.transform);
            // Zero local rotation makes the 2D prefab face the same way as the camera.
            regionPrefab2.transform.localEulerAngles = Vector3.zero;
            regionPrefab2.transform.localScale = new Vector3(height, width, 1);
            regionPrefab2.name = "Region 2D";

            regionPrefab.GetComponent<TerrainSettings>().SetTerrain2DPosition();
        }
	}
}
