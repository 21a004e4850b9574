/*
 * Forwards bank resource changes to a ResourceHudView. Each ResourceUpdatedSignal is compared by
 * name with the view's ResourceName, and only a match passes its new and old values to
 * UpdateWithValues. The listener is removed on unregister.
 */
using System;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ResourceHudMediator : Mediator
    {
		[Inject] public virtual ResourceHudView View { get; set; }

		[Inject] public ResourceManagerSignals.ResourceUpdatedSignal SignalResourceUpdated { get; set; }
        
		public override void OnRegister ()
        {
			base.OnRegister();

			SignalResourceUpdated.AddListener (OnResourceUpdated);
			View.Initialize ();
		}

		public override void OnRemove ()
        {
			SignalResourceUpdated.RemoveListener (OnResourceUpdated);

			base.OnRemove ();
		}

		protected void OnResourceUpdated (ResourceUpdate resource)
        {
			if (resource.Name.Equals (View.ResourceName))
            {
				View.UpdateWithValues (resource.Value, resource.OldValue);
			}
		}
    }
}
