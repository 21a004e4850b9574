using System;
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// The backend kept on the device: static data from the Resources folder, a new game's progress
    /// from the initial builder, and saved progress through the game loader. Every task completes
    /// before it is returned.
    /// </summary>
    public class LocalBackend : IBackend
    {
        private const string CONST_StaticDataPath = "Json/StaticData";

        [Inject]
        public IInitialGameProgressBuilder InitialGameProgressBuilder { get; set; }

        // Progress and the game loader are taken when asked for, so the models are built after the
        // static data is in.
        [Inject]
        public ICrossContextInstanceProvider InstanceProvider { get; set; }

        public IAsyncTask<IKTGameProgress> GetInitialGameProgress(IAsyncTaskProgress<float> progress = null)
        {
            return new LocalBackendAsyncTask<IKTGameProgress>(() => {
                IKTGameProgress gp = InstanceProvider.GetInstance<IKTGameProgress>();
                InitialGameProgressBuilder.BuildInitialGameProgress(gp);
                return gp;
            });
        }

        public IAsyncTask<IKTGameProgress> GetGameProgress(IAsyncTaskProgress<float> progress = null)
        {
            return new LocalBackendAsyncTask<IKTGameProgress>(() => (IKTGameProgress)InstanceProvider.GetInstance<IGameLoader>().LoadGame());
        }

        public IAsyncTask SaveGameProgress(IKTGameProgress progress, IAsyncTaskProgress<float> reportProgress = null)
        {
            return new LocalBackendAsyncTask(() => InstanceProvider.GetInstance<IGameLoader>().SaveGame(progress));
        }

        public IAsyncTask<string> GetStaticDataAsJsonString(IAsyncTaskProgress<float> progress = null)
        {
            return new LocalBackendAsyncTask<string>(() => Resources.Load<TextAsset>(CONST_StaticDataPath).text);
        }

        public IAsyncTask<string> GetMerchantDataAsJsonString(IAsyncTaskProgress<float> progress = null)
        {
            // The merchant builds its stock from the kitten definitions; no merchant data is kept.
            throw new NotSupportedException("The local backend keeps no merchant data");
        }
    }
}
