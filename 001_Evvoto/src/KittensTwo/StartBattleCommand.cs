/*
 * Command that starts the injected battle by calling its Start when executed.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class StartBattleCommand : Command
    {
        [Inject]
        public IBattle Battle { get; set; }

        public override void Execute()
        {
            Battle.Start();
        }
    }
}
