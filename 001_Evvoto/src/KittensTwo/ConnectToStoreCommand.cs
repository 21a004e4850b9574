/*
 * Connects to the store only after tutorial 3 step 1 is finished and only while the store is not
 * online. The store delegate is initialized before the connect call.
 */
using Evvoto.Framework.Store;
using Evvoto.KittensTwo;
using Evvoto.Framework;
using strange.extensions.command.impl;

namespace Evvoto.KittensTwo
{
    public class ConnectToStoreCommand :  Command 
    {

        [Inject]
        public IStore Store { get; set; }

        [Inject]
        public IStoreDelegate StoreDelegate { get; set; }

        [Inject]
        public ITutorials Tutorials  { get; set; }

        public override void Execute()
        {
            if ( Tutorials.HasFinishedTutorial(3, 1) && ! Store.IsOnline )
            {
                StoreDelegate.Initialize();
                Store.Connect();
            }
        }

    }
}
