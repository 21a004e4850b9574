using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Sits on a terrain prefab and places the 2D backdrop ("Region 2D", already under the main
	/// camera) at this terrain's distance behind it.
	/// </summary>
	public class TerrainSettings : MonoBehaviour
	{
		[SerializeField] private Vector3 Terrain2DPosition = new Vector3(0, 0, 400f);

		public void SetTerrain2DPosition()
		{
			GameObject terrain2D = GameObject.Find("Region 2D");
			terrain2D.transform.localPosition = Terrain2DPosition;
		}
	}
}
