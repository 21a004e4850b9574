/*
 * Dust particles for a kitten dash: the effect faces the kitten's facing direction, is placed each
 * frame under the kitten at height 0, and can be stopped now or after a delay. KittenView must be
 * set before PlayWithEmissionRate is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using Evvoto.Framework;
using Evvoto.KittensTwo;

public class KittenDashDust : InjectedView
{
	
	//////////////////
	// Properties
	
	public BattleKittenView KittenView { get; set; }
	public ParticleSystem   Particles { get; set; }

	//////////////////
	// Unity methods
	
	private const string ROUTINE_STOP = "StopDelay";

	protected override void Awake ()
	{
		base.Awake();

		Particles = GetComponent<ParticleSystem>();
	}

	//////////////////
	// Custom methods
	//
	public void PlayWithEmissionRate(float emissionRate)
	{
		BFDebug.AssertNotNull(KittenView);
		BFDebug.AssertNotNull(Particles);

		transform.localEulerAngles = new Vector3(270, KittenView.FacingRotationY, 0);
		Particles.emissionRate = emissionRate;
		Particles.Play();
	}

	public void Stop()
	{
		StopCoroutine(ROUTINE_STOP);
		Particles.Stop();
	}

	public void StopAfterDelay(float waitTime)
	{
		// Cancelling any pending StopDelay first makes a repeated call restart the timer rather
		// than keep the earlier stop time.
		StopCoroutine(ROUTINE_STOP);
		StartCoroutine(ROUTINE_STOP, waitTime);
	}

	private IEnumerator StopDelay(float waitTime)
	{
		yield return new WaitForSeconds( waitTime );
		Stop();
	}

	protected override void Update()
	{
		base.Update();

		if (KittenView != null)
		{
			Particles.transform.position = new Vector3(KittenView.Position.x, 0, KittenView.Position.z);
		}
	}
}
