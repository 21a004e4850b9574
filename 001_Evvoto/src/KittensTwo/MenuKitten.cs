/*
 * Places a kitten model for either a menu scene or a squad scene and drives its animator. Both
 * setups use the same rotation and put the meshes on layer 10. The menu setup starts the cheer
 * animation after a 0.3 second delay, while the squad setup sits far off at x 1000 and switches
 * straight to idle. CheerStart and CheerEnd set the happy and normal expressions.
 */
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo {
	public class MenuKitten : MonoBehaviour {
		public KittenBody KittenBody { get; set; }

		private Animator Animator { get; set; }

		private void Awake () {
			this.KittenBody = GetComponent<KittenBody> ();

			Animator = GetComponent<Animator>();
		}

		public void InitiateForMenu () {
			transform.position = new Vector3 (0f, -3.5f, 7.5f);
			transform.localEulerAngles = new Vector3 (0f, 30.75f, 0f);
			this.KittenBody.SetMeshToLayer (10);

			StartCoroutine (CheerWait ());
		}

		public void InitiateForSquad () {
			transform.position = new Vector3(1000f, -5f, 9.5f);
			transform.localEulerAngles = new Vector3 (0f, 30.75f, 0f);
			this.KittenBody.SetMeshToLayer (10);
			
			RunAnimation ("Idle", 0f);
		}

		public void CheerStart () {
			this.KittenBody.SetExpression (ExpressionType.HAPPY);
		}

		public void CheerEnd () {
			this.KittenBody.SetExpression (ExpressionType.NORMAL);
		}

		private IEnumerator CheerWait () {
			yield return new WaitForSeconds (0.3f);

			RunAnimation ("Cheer", 0f);
		}
		
		private void RunAnimation (string stateName, float transitionDuration) {
			// A duration of 0 switches instantly; layer -1 and a normalized time of 0 start the
			// state from its beginning.
			Animator.CrossFade(stateName, transitionDuration, -1, 0f);
		}
	}
}
