/*
 * Declares a version-tagged updater that decides whether saved progress needs updating and then
 * updates it.
 */
namespace Evvoto.KittensTwo {
    public interface IGameProgressUpdater {		
		
		string GameVersion { get; }

		bool NeedsToUpdateGameProgress(IKTGameProgress gp);

		void UpdateGameProgress(IKTGameProgress gp);
		

	}
}
