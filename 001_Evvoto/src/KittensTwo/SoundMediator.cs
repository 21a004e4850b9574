/*
 * Connects the sound player view to the volume-changed signal, forwarding each change to the view
 * while the mediator is registered.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class SoundMediator : EventMediator
    {
        public SoundMediator ()
        {
        }

        [Inject]
        public new SoundPlayer View 
        {
            get;
            set;
        }

        [Inject]
        public SettingsViewSignals.VolumeChanged VolumeChangedSignal 
        {
            get;
            set;
        }

        public override void OnRegister()
        {
            BFDebug.Trace();
            base.OnRegister ();
            VolumeChangedSignal.AddListener( OnVolumeChanged );
            View.Initialize();
        }

        public override void OnRemove()
        {
            BFDebug.Trace();
            // Removing the listener before base teardown stops volume changes reaching a removed
            // view.
            VolumeChangedSignal.RemoveListener( OnVolumeChanged );
            base.OnRemove ();
        }

        public void OnVolumeChanged()
        {
            View.OnVolumeChanged();
        }
    }
}
