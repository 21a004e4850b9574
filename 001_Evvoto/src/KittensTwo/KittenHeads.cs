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
			return MeshAt(HeadMeshes, headType);
		}

		public Mesh GetEyesMesh(HeadType headType)
		{
			return MeshAt(EyesMeshes, headType);
		}

		public Mesh GetMouthMesh(HeadType headType)
		{
			return MeshAt(MouthMeshes, headType);
		}

		/// <summary>
		/// Missing art (no mesh for the type) gives null, a blank mesh.
		/// </summary>
		private static Mesh MeshAt(Mesh[] meshes, HeadType headType)
		{
			return meshes != null && (int)headType < meshes.Length ? meshes[(int)headType] : null;
		}
	}
}
