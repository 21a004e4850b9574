using System;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Sits on a region's terrain prefab, over its location nodes. It lays a dotted path from each
	/// node to the next in location order, and passes a tap on a node to the region map.
	/// </summary>
	public class NodesPathGenerator : MonoBehaviour
	{
		private const float DOT_SPACING = 3f;

		[SerializeField] private GameObject PathDot;

		public Camera Cam { private get; set; }
		public RegionView RegionView { private get; set; }

		private void Start()
		{
			NodeInfoView[] nodes = GetComponentsInChildren<NodeInfoView>();
			Array.Sort(nodes, (a, b) => a.LocationCode.CompareTo(b.LocationCode));
			for (int i = 1; i < nodes.Length; i++)
			{
				LayPath(nodes[i - 1].Position, nodes[i].Position);
			}
		}

		private void LayPath(Vector3 from, Vector3 to)
		{
			int dots = (int)(Vector3.Distance(from, to) / DOT_SPACING);
			for (int i = 1; i < dots; i++)
			{
				GameObject dot = Instantiate(PathDot);
				dot.transform.SetParent(transform);
				dot.transform.position = Vector3.Lerp(from, to, (float)i / dots);
			}
		}

		private void Update()
		{
			if (Cam == null || RegionView == null || !Input.GetMouseButtonDown(0))
			{
				return;
			}
			Ray ray = Cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, ~0))
			{
				NodeInfoView node = hit.transform.GetComponent<NodeInfoView>();
				if (node != null)
				{
					RegionView.NodeTapped(node.LocationCode);
				}
			}
		}
	}
}
