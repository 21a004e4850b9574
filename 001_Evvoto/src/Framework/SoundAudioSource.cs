/*
 * Plays one SoundDefinition on an AudioSource. Initiate adds that AudioSource, so it must run
 * before any playback. The output volume is the definition's volume times a fade factor times
 * AppVolume. Coroutines started by name move the fade factor toward 1 or 0. Both fade methods and
 * StopSound first stop both named coroutines, so only one fade runs at a time.
 */
using UnityEngine;
using System.Collections;

namespace Evvoto.Framework
{
	public class SoundAudioSource : MonoBehaviour {

		const string ROUTINE_FADE_IN = "FadeInRoutine";
		const string ROUTINE_FADE_OUT = "FadeOutRoutine";
		
		public AudioSource AudioSource { get; set; }
		public SoundDefinition SoundDef { get; set; }
		float Volume { get; set; }
		float VolumeSpeed { get; set; }
		public float AppVolume { get; set; }

		public void Initiate(SoundPlayer soundPlayer)
		{
			AudioSource = gameObject.AddComponent<AudioSource>();
		}
		
		public void FadeInSound(SoundDefinition def, float fadeSpeed)
		{
			StopCoroutine (ROUTINE_FADE_IN);
			StopCoroutine (ROUTINE_FADE_OUT);
			SoundDef = def;
            Volume = 0;
			VolumeSpeed = fadeSpeed;
			PlaySound();
            StartCoroutine(ROUTINE_FADE_IN);
		}
		
        public void FadeOutSound(float fadeSpeed)
		{
			StopCoroutine (ROUTINE_FADE_IN);
            StopCoroutine(ROUTINE_FADE_OUT);
			VolumeSpeed = fadeSpeed;
			StartCoroutine (ROUTINE_FADE_OUT);
		}
		
		/// <summary>
		/// The fade factor starts at 1. Any fade coroutine already running is not stopped and keeps
		/// moving the factor.
		/// </summary>
		public void PlaySound(SoundDefinition soundDef)
		{
			SoundDef = soundDef;
            Volume = 1;
			PlaySound ();
		}
		
		public void StopSound()
		{
			StopCoroutine (ROUTINE_FADE_IN);
			StopCoroutine (ROUTINE_FADE_OUT);
			AudioSource.Stop();
		}
		
		void PlaySound()
		{
			AudioSource.clip = SoundDef.AudioClip;
			UpdateVolume ();
            AudioSource.pitch = SoundDef.Pitch;
            AudioSource.Play();
            AudioSource.loop = SoundDef.IsLooping;
		}
		
		IEnumerator FadeInRoutine ()
		{
			while (true)
			{
				// MoveTowards never overshoots. With VolumeSpeed 2 at 60 fps, the factor rises by
				// about 0.033 per frame and reaches 1 after 30 frames.
				Volume = Mathf.MoveTowards (Volume, 1f, Time.deltaTime * VolumeSpeed);
				UpdateVolume ();
				if (Volume >= 1f)
					StopCoroutine (ROUTINE_FADE_IN);
				yield return null;
			}
		}
		
		IEnumerator FadeOutRoutine ()
		{
			while (true)
			{
                Volume = Mathf.MoveTowards(Volume, 0, Time.deltaTime * VolumeSpeed);
				UpdateVolume ();
                // At zero the source stops. StopCoroutine then ends this routine at its next
                // yield.
                if (Volume <= 0)
				{
                    AudioSource.Stop();
                    StopCoroutine(ROUTINE_FADE_OUT);
				}
				yield return null;
			}
		}
		
		/// <summary>
		/// AppVolume has no initial value here, so it stays 0, giving silence, until something
		/// assigns it.
		/// </summary>
		void UpdateVolume ()
		{
			AudioSource.volume = SoundDef.Volume * Volume * AppVolume;
		}
	}
}
