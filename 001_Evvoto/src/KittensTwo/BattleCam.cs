/*
 * Drives a battle camera that orbits a focus point. Callers set targets for rotation, focus
 * position, distance and field of view, and each Update eases the current values toward them with
 * SmoothDamp over MoveDuration. It then places the camera Dist units back along its forward axis
 * and adds a shake offset. A dramatic finish suspends that loop, drops Time.timeScale to 0.06 and
 * moves the camera from LeanTween value tweens around a kitten until a coroutine restores normal
 * time. Both paths share the shake state, and Update does nothing until Initiate has created the
 * shake helper and set IsActive.
 */
using System.Collections;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	public class BattleCam : InjectedView, IBattleCam {
		/// <summary>
		/// Current smoothed focus point; the camera is positioned relative to it rather than at it.
		/// </summary>
		private Vector3 Pos;
			
		public Vector3 PosTarget;

		public GameObject GameObject { get { return gameObject; } }
		Camera Cam { get; set; }

		/// <summary>
		/// x is yaw and y is pitch, because Update builds the rotation as Euler(CamRot.y, CamRot.x,
		/// 0).
		/// </summary>
		Vector2 CamRot { get; set; }
		Vector2 CamRotTarget { get; set; }

		/// <summary>
		/// Only x and y are used, as the SmoothDampAngle velocities for the two CamRot components.
		/// </summary>
		Vector3 RotVelocity;

		float Dist { get; set; }
		float DistTarget { get; set; }

		float DistVelocity;

		Vector3 MoveVelocity;

		float Fov { get; set; }
		float FovTarget { get; set; }

		float FovVelocity;

		/// <summary>
		/// Smooth time shared by all four SmoothDamp calls in Update; a smaller value reaches the
		/// targets faster.
		/// </summary>
		float MoveDuration { get; set; }

		bool IsActive { get; set; }


		GameObject CamShake { get; set; }
		float ShakeAmount { get; set; }
		float ShakeCounter { get; set; }
		Vector3 ShakeOffset { get; set; }
		Vector3 ShakeOffsetTarget { get; set; }
		float ShakeRot { get; set; }

		bool SlowMotionOn { get; set; }

		float SHAKES { get; set; }


		/// <summary>
		/// Base for the default and tornado view positions; changing it moves nothing until one of
		/// those setters runs again.
		/// </summary>
		public Vector3 Centre { get; set; }
		bool DramaticFinishOn { get; set; }


		/// <summary>
		/// Caches the Camera on this GameObject, so the component must sit on the same object as a
		/// Camera.
		/// </summary>
		protected override void Awake() {
			base.Awake();

			Cam = GetComponent<Camera>();
		}


		public void Initiate() {
			CamShake = new GameObject("Cam Shake");
			IsActive = true;
		}


		/// <summary>
		/// The camera looks at a point 2.5 units along -x from Centre, with yaw -29 and pitch 22,
		/// from 74 units away.
		/// </summary>
		public void SetToDefaultView(float moveDuration) {
			CamRotTarget = new Vector2(-29, 22);
			PosTarget = Centre + new Vector3(-2.5f, 0, 0);
			DistTarget = 74;
			FovTarget = 27.5f;
			MoveDuration = moveDuration;
		}


		public void SetToTornadoView() {
			CamRotTarget = new Vector2(-15, -1);
			PosTarget = Centre + new Vector3(-0.75f, 7.5f, 0);
			DistTarget = 67;
			FovTarget = 25;
			MoveDuration = 0.65f;
		}


		protected override void Update() {
			base.Update();

			// Skipped during the dramatic finish so the tweens alone own the transform; the
			// SmoothDamp velocities are frozen meanwhile.
			if (IsActive == true && DramaticFinishOn == false) {
				CamRot = new Vector2(Mathf.SmoothDampAngle(CamRot.x, CamRotTarget.x, ref RotVelocity.x, MoveDuration), Mathf.SmoothDampAngle(CamRot.y, CamRotTarget.y, ref RotVelocity.y, MoveDuration));
				Dist = Mathf.SmoothDamp(Dist, DistTarget, ref DistVelocity, MoveDuration);
				Pos = Vector3.SmoothDamp(Pos, PosTarget, ref MoveVelocity, MoveDuration);
				Fov = Mathf.SmoothDamp(Fov, FovTarget, ref FovVelocity, MoveDuration);

				// Order matters: place at the focus, orient, then back off along forward so Pos
				// stays centred; with Dist 74 and pitch 22 the camera ends about 27.7 units above
				// Pos and 68.6 units back horizontally.
				transform.position = Pos;
				transform.rotation = Quaternion.Euler(new Vector3(CamRot.y, CamRot.x, 0));
				transform.position -= transform.forward * Dist;

				Cam.fieldOfView = Fov;

				UpdateShake();

				// Shake is added after placement, so it never feeds back into the smoothed Pos.
				transform.position += ShakeOffset * ShakeAmount;
			}
		}


		/// <summary>
		/// Returns viewport coordinates (0 to 1 across the visible area) and drops the depth
		/// component.
		/// </summary>
		public Vector2 GetViewportPoint(Vector3 pos) {
			Vector3 viewportPoint = Cam.WorldToViewportPoint(pos);
			return new Vector2(viewportPoint.x, viewportPoint.y);
		}


		public void StartIntroCam() {
			var rot = new Vector2(28.1f, -10);
			var pos = new Vector3(30.76f, 12.5f, -40);

			// Current and target values are set alike, so the intro shot is a snap with no easing;
			// Dist 0 puts the camera exactly at pos.
			CamRot = rot;
			Pos = pos;
			Dist = 0;
			Fov = 35;

			CamRotTarget = rot;
			PosTarget = pos;
			DistTarget = 0;
			FovTarget = 35;
		}


		public void InitiateDramaticFinish(BattleKittenView kitten) {
			SoundPlayer.PlaySound(SoundIdentifier.DRAMATIC_HIT);

			DramaticFinishOn = true;
			SlowMotionOn = true;

			StartShake(4.25f);

			// At 0.06 the game runs about 16.7 times slower; UpdateShake compensates with its own
			// multiplier.
			Time.timeScale = 0.06f;
			StartCoroutine(RoutineDramaticFinish(kitten));
		}


	 	IEnumerator RoutineDramaticFinish(BattleKittenView kitten) {
	 		GameObject speedLinesPrefab = Resources.Load(Path.ForParticlePrefab("Speed Lines")) as GameObject;

	 		GameObject speedLinesInst = (GameObject)GameObject.Instantiate(speedLinesPrefab);
	 		speedLinesInst.transform.SetParent(transform);
	 		speedLinesInst.transform.localPosition = new Vector3(0, 0, 30);
	 		speedLinesInst.transform.localEulerAngles = Vector3.zero;
	 		
	 		float rotLimitXStart = 65f;
	 		float rotLimitXEnd = 55f;
	 		float rotLimitY = 14f;
	 		float rotLimitZ = 5f;
			int rotDir = 1;

			// rotDir picks the sweep direction: with rotDir 1, yaw runs from central-65 to
			// central+55 and roll from 5 to -5; with -1 both mirror.
			float randomDir = Random.value;
			if (randomDir > 0.5f) {
				rotDir = -1;
			}

	 		float yOffset = 4.25f;
	 		float zOffset = -1.25f;
	 		// The camera aims at a point 4.25 above the kitten's original position and 1.25 toward
	 		// -z.
	 		Vector3 lookPos = kitten.OriginalPos + (Vector3.up * yOffset) + (Vector3.forward * zOffset);

	 		float fovStart = 45f;
	 		float fovEnd = 70f;

	 		float distanceStart = 13f;
	 		float distanceEnd = 9.75f;


	 		float duration = 0.19f;

	 		// Yaw sweep is centred 180 degrees from the kitten's OriginalRot.
	 		float centralAngle = kitten.OriginalRot + 180;

	 		float angleXStart = centralAngle + (rotLimitXStart * -rotDir);
	 		float angleXEnd = centralAngle + (rotLimitXEnd * rotDir);

	 		float angleYStart = -rotLimitY;
	 		float angleYEnd = rotLimitY;

	 		float angleZStart = rotLimitZ * rotDir;
	 		float angleZEnd = rotLimitZ * -rotDir;


	 		float distanceCurrent = 0;
	 		float angleYCurrent = 0;
	 		float angleZCurrent = 0;
	 		float fovCurrent = 0;

	 		LeanTweenType tweenType = LeanTweenType.easeOutCirc;

	 		// These four tweens only record their latest value into locals; the yaw tween below
	 		// reads whatever they last wrote and moves the camera.
	 		LeanTween.value(gameObject, distanceStart, distanceEnd, duration)
	 			.setEase(tweenType).setOnUpdate((float distance) => {
	 				distanceCurrent = distance;
	 			});

	 		LeanTween.value(gameObject, fovStart, fovEnd, duration)
	 			.setEase(tweenType).setOnUpdate((float fov) => {
	 				fovCurrent = fov;
	 			});

	 		LeanTween.value(gameObject, angleYStart, angleYEnd, duration)
	 			.setEase(tweenType).setOnUpdate((float angleY) => {
	 				angleYCurrent = angleY;
	 			});

	 		LeanTween.value(gameObject, angleZStart, angleZEnd, duration)
	 			.setEase(tweenType).setOnUpdate((float angleZ) => {
	 				angleZCurrent = angleZ;
	 			});

	 		LeanTween.value(gameObject, angleXStart, angleXEnd, duration)
	 			.setEase(tweenType).setOnUpdate((float rotAngleX) => {
	 				// Shake is advanced here because Update skips UpdateShake while
	 				// DramaticFinishOn is set.
	 				UpdateShake();

	 				UpdateDramaticCam(lookPos, rotAngleX, angleYCurrent, angleZCurrent, distanceCurrent, fovCurrent);
	 			});


	 		// WaitForSeconds counts scaled time, so at timeScale 0.06 this 0.19 second wait lasts
	 		// about 3.2 real seconds.
	 		yield return new WaitForSeconds(duration);

	 		// Clearing the flag hands the camera back to Update, which resumes easing from the
	 		// values it held before the finish.
	 		DramaticFinishOn = false;
			SlowMotionOn = false;

			Time.timeScale = 1;

	 		kitten.DramaticCamFinish();

	 		GameObject.Destroy(speedLinesInst);
	 	}


	 	/// <summary>
	 	/// Yaw is set about world up, then pitch and roll are applied about the camera's own right
	 	/// and forward axes.
	 	/// </summary>
	 	void UpdateDramaticCam(Vector3 lookPos, float rotAngleX, float angleYCurrent, float angleZCurrent, float distance, float fov) {
	 		transform.rotation = Quaternion.AngleAxis(rotAngleX, Vector3.up);
	 		transform.Rotate(Vector3.right * angleYCurrent);
	 		transform.Rotate(Vector3.forward * angleZCurrent);

	 		// Backing off along forward keeps lookPos centred; shake is added on top.
	 		transform.position = lookPos - (transform.forward * distance) + (ShakeOffset * ShakeAmount);

			Cam.fieldOfView = fov;
	 	}


	 	//screenshake//
		public void StartShake(float shakeAmount) {
			// Only ever raises the amplitude, so a weaker shake requested during a stronger one is
			// ignored.
			if (shakeAmount > ShakeAmount) {
				ShakeAmount = shakeAmount;
			}
		}


		void UpdateShake() {
			float timeScale = 1;

			// 13 times 0.06 is 0.78, so in slow motion the shake runs close to its normal speed.
			if (SlowMotionOn == true) {
				timeScale = 13f;
			}

			if (ShakeAmount > 0) {
				ShakeCounter += Time.deltaTime * timeScale;

				// A new direction is picked every 0.04 counted seconds.
				if (ShakeCounter >= 0.04f) {
					ShakeCounter = 0f;
					NewShakeTarget();
				}

				// Decays at 5 units per counted second, so a 4.25 shake fades out in 0.85 seconds
				// at normal speed.
				ShakeAmount = Mathf.MoveTowards(ShakeAmount, 0f, Time.deltaTime*5 * timeScale);
			}		

			// The offset eases toward the target at a rate of 11 per second instead of jumping,
			// which keeps direction changes smooth.
			ShakeOffset = Vector3.Lerp(ShakeOffset, ShakeOffsetTarget, Time.deltaTime*11 * timeScale);
		}


		void NewShakeTarget() {
			// Each step turns 90 to 150 degrees so consecutive directions differ sharply; one
			// subtraction is enough because the step is under 360.
			ShakeRot += Random.Range(90f, 150f);
			
			if (ShakeRot >= 360) {
				ShakeRot -= 360;
			}
			
			// The helper copies the camera's pitch and yaw and rolls by ShakeRot, so its up vector
			// is a unit direction in the screen plane.
			CamShake.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, ShakeRot);
			ShakeOffsetTarget = CamShake.transform.up;
		}


		/// <summary>
		/// Clears amplitude, timer and offset but leaves ShakeOffsetTarget as it was.
		/// </summary>
		void StopShake() {
			ShakeAmount = 0;
			ShakeCounter = 0;
			ShakeOffset = Vector3.zero;
		}
	}
}
