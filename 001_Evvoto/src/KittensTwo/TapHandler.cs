/*
 * Turns left-button or tap presses into pickup collection or chest taps by raycasting from the
 * main camera against layer 9 only.
 */
namespace Evvoto.KittensTwo
{
	using UnityEngine;
	
	public class TapHandler : MonoBehaviour
	{
		private int PickupLayerMask { get; set; }

		private void Awake()
		{
			// 1 << 9 = 512 sets only bit 9, so the raycast ignores every other layer.
			PickupLayerMask = 1 << 9;
		}

		void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, PickupLayerMask))
				{
					// A Pickup takes priority when the hit object carries both components.
					if (hit.transform.GetComponent<Pickup>())
					{
						Pickup pickup = hit.transform.GetComponent<Pickup>();
						pickup.Collect();
					}
					else if (hit.transform.GetComponent<TreasureChest>())
					{
						hit.transform.GetComponent<TreasureChest>().Tapped();
					}
				}
			}
		}

	}
}
