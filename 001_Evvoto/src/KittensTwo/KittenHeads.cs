using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// The "Kitten Heads" prefab: the head, eyes and mouth meshes of every head type, indexed by
	/// HeadType.
	/// </summary>
	public class KittenHeads : MonoBehaviour
	{
		[SerializeField] private Mesh[] HeadMeshes;
		[SerializeField] private Mesh[] EyesMeshes;
		[SerializeField] private Mesh[] MouthMeshes;

		public Mesh GetHeadMesh(HeadType headType)
		{
			return HeadMeshes[(int)headType];
		}

		public Mesh GetEyesMesh(HeadType headType)
		{
			return EyesMeshes[(int)headType];
		}

		public Mesh GetMouthMesh(HeadType headType)
		{
			return MouthMeshes[(int)headType];
		}
	}
}
