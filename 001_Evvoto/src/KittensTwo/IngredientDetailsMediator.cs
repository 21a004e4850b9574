/*
 * Calls Initialize on the ingredient details view once it is registered, and that call needs the
 * ingredient to be set already. Removal only runs base teardown.
 */
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{

	public class IngredientDetailsMediator : EventMediator
	{
		[Inject] public IngredientDetailsView View { get; set; }

		public override void OnRegister ()
		{
			base.OnRegister ();

			View.Initialize ();
        }

        public override void OnRemove ()
		{      
            base.OnRemove ();
        }

	}

}
