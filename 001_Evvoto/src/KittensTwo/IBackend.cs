/*
 * Declares asynchronous backend calls for loading and saving game progress and for fetching static
 * and merchant data as JSON strings.
 */
using Evvoto.Framework;
namespace Evvoto.KittensTwo {
    public interface IBackend {
        IAsyncTask<IKTGameProgress> GetInitialGameProgress(IAsyncTaskProgress<float> progress = null);
        IAsyncTask<IKTGameProgress> GetGameProgress(IAsyncTaskProgress<float> progress = null);
        /// <summary>
        /// The reporter is named reportProgress here because progress already names the game state
        /// being saved.
        /// </summary>
        IAsyncTask SaveGameProgress(IKTGameProgress progress, IAsyncTaskProgress<float> reportProgress = null);
        IAsyncTask<string> GetStaticDataAsJsonString(IAsyncTaskProgress<float> progress = null);
        IAsyncTask<string> GetMerchantDataAsJsonString(IAsyncTaskProgress<float> progress = null);
    }
}
