/*
 * Pushes a new scene named "Merchant" additively on top of the current ones, unless the navigator
 * already holds a scene with that name, so repeated requests do not stack copies.
 */
using strange.extensions.command.impl;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class OpenMerchantCommand : Command
    {
        #region Injected properties
        [Inject]
        public strange.framework.api.IInstanceProvider InstanceProvider { get; set; }

        [Inject]
        public IScenesNavigator ScenesNavigator { get; set; }
        #endregion

        public override void Execute()
        {
            if (!ScenesNavigator.HasSceneWithName("Merchant"))
            {
                IScene scene = InstanceProvider.GetInstance<IScene>();
                scene.Name = "Merchant";
                ScenesNavigator.PushSceneAdditive(scene);
            }
        }
    }
}
