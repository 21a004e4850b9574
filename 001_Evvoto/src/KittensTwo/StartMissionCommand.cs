/*
 * Starts the injected mission through the missions model, then dispatches MissionsUpdated. The
 * dispatch comes after StartMission, so listeners see the mission already started.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class StartMissionCommand : Command
    {
        [Inject] public IMission Mission { get; set; }
        [Inject] public IHero Hero { get; set; }
        [Inject] public IMissions Missions { get; set; }

        [Inject] public MissionsViewSignals.MissionsUpdated MissionsUpdatedSignal { get; set; }

        public override void Execute()
        {
            Missions.StartMission(Mission);
            MissionsUpdatedSignal.Dispatch();
        }
    }
}
