/*
 * Describes one sound effect: a file name plus volume, pitch and looping. LoadAudioClip fills in
 * the clip from Resources at "SFX/" plus the file name, and asserts that the asset was found.
 */
using UnityEngine;

namespace Evvoto.Framework
{
	public class SoundDefinition
	{
		public SoundDefinition(string filename, float volume = 1f, float pitch = 1f, bool needsLooping = false)
		{
			Volume = volume;
			FileName = filename;
            Pitch = pitch;
			IsLooping = needsLooping;
		}

		public float Volume{ get; private set; }
		public float Pitch{ get; private set; }
		public string FileName{ get; private set; }
		public bool IsLooping{ get; private set; }
		public AudioClip AudioClip{ get; set; }

		public void LoadAudioClip()
		{
		    AudioClip audioClip = (AudioClip)Resources.Load("SFX/" + FileName, typeof (AudioClip));
			BFDebug.AssertNotNull (audioClip);
			AudioClip = audioClip;
		}
	}
}
