namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Brings a progress saved by another version of the game up to this one. No version has
    /// changed the saved shape yet, so updating only stamps the current version.
    /// </summary>
    public class GameProgressUdpater : IGameProgressUpdater
    {
        [Inject]
        public IGameVersion CurrentVersion { get; set; }

        public string GameVersion
        {
            get { return CurrentVersion.Version; }
        }

        public bool NeedsToUpdateGameProgress(IKTGameProgress gp)
        {
            return gp.GameVersion != GameVersion;
        }

        public void UpdateGameProgress(IKTGameProgress gp)
        {
            gp.GameVersion = GameVersion;
        }
    }
}
