// Stands in for the Unity engine's SkinnedMeshRenderer (a renderer whose mesh follows bones),
// whose mesh the game's MeshDefinition swaps for a kitten's head. Nothing is drawn.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }
}
