/*
 * Every helper is plain concatenation onto a fixed folder prefix. Nothing checks that the asset
 * exists, and the name is never trimmed or escaped, so a null name gives just the prefix and a
 * name with its own subfolder passes straight through. Only Combine touches separators; the For
 * helpers already use forward slashes.
 */
namespace Evvoto.Framework
{
    /// <summary>
    /// Paths of the game's assets, relative to the Resources folder, for Resources.Load and
    /// IGameObjectsFactory.InstantiatePrefab. Inside Evvoto.Framework this class hides System.IO.Path,
    /// so it also carries Combine.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// System.IO.Path.Combine with forward slashes, as Resources paths use them.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            // System.IO.Path.Combine throws on a null argument and returns path2 alone when path2
            // is rooted. On Windows it joins with a backslash, so Combine("Prefabs", "UI") gives
            // "Prefabs\UI" until the Replace turns it into "Prefabs/UI". Backslashes already
            // inside the inputs are converted too.
            return System.IO.Path.Combine(path1, path2).Replace('\\', '/');
        }

        public static string ForPrefab(string name)
        {
            return "Prefabs/" + name;
        }

        public static string ForUIPrefab(string name)
        {
            return "Prefabs/UI/" + name;
        }

        public static string ForEffectPrefab(string name)
        {
            return "Prefabs/Effects/" + name;
        }

        public static string ForParticlePrefab(string name)
        {
            return "Prefabs/Particles/" + name;
        }

        public static string ForPickupPrefab(string name)
        {
            return "Prefabs/Pickups/" + name;
        }

        public static string ForRegionPrefabs(string name)
        {
            return "Prefabs/Regions/" + name;
        }

        /// <summary>
        /// Folder names with spaces are kept verbatim: ForTreasureChestPrefab("Gold") gives
        /// "Prefabs/Treasure Chests/Gold".
        /// </summary>
        public static string ForTreasureChestPrefab(string name)
        {
            return "Prefabs/Treasure Chests/" + name;
        }

        public static string ForCosmeticBreadPrefab(string name)
        {
            return "Prefabs/Cosmetic Breads/" + name;
        }

        public static string ForKittenMeshPrefab(string name)
        {
            return "Prefabs/Kitten Meshes/" + name;
        }

        public static string ForStatusIconPrefab(string name)
        {
            return "Prefabs/Status Icons/" + name;
        }

        public static string ForColourTexture(string name)
        {
            return "Textures/Colours/" + name;
        }

        public static string ForEffectTexture(string name)
        {
            return "Textures/Effects/" + name;
        }

        public static string ForMouthTexture(string name)
        {
            return "Textures/Mouths/" + name;
        }

        public static string ForTreasureChestTexture(string name)
        {
            return "Textures/Treasure Chests/" + name;
        }
    }
}
