/*
 * Requests the scene named "Home" through the open-scene signal. The command loads nothing itself.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class OpenHomeCommand : Command
    {
        [Inject]
        public ScenesSignals.OpenSceneSignal OpenScene { get; set; }

        public override void Execute()
        {
            OpenScene.Dispatch("Home");
        }
    }
}
