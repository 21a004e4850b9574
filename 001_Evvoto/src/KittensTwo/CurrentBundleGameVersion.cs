namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The version of the game that this build carries; saves and their metadata are stamped with
    /// it.
    /// </summary>
    public class CurrentBundleGameVersion : IGameVersion
    {
        private const string CONST_Version = "1.0";

        public string Version
        {
            get { return CONST_Version; }
        }
    }
}
