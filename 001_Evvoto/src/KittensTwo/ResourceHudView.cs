/*
 * Shows one named bank resource. Initialize reads the current value from the bank and passes it as
 * both the new and the old value. UpdateWithValues displays only the new value. Tapping the
 * resource dispatches MerchantButtonTapped.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ResourceHudView : InjectedView
    {
		[Inject] public IBank Bank { get; set; }

		[SerializeField] protected BFLabel ResourceLabel;

		[Inject] public HomeSignals.MerchantButtonTapped OpenMerchantSignal { get; set; }

		[SerializeField] public string ResourceName;

		public virtual void Initialize()
		{
			BFDebug.AssertNotNull(ResourceName);

			int resourceValue = Bank.ValueAt (ResourceName);
			UpdateWithValues (resourceValue, resourceValue);
		}

		public void UpdateWithValues(int value, int oldValue)
		{
			ResourceLabel.Text = value.ToString();
		}

		public void ResourceTapped(){
			OpenMerchantSignal.Dispatch ();
		}
	}
}
