/*
 * Looks up the sibling Text component and, in Start, replaces its text with Language's string for
 * LocalizedTextKey when that key exists. Text reads and writes the label directly, and
 * DoPulseAnimation briefly scales the object up and back down with LeanTween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Evvoto.Framework
{
	public class BFLabel : InjectedView
	{
		[SerializeField] public string LocalizedTextKey;

		protected Text _TheLabel;

		public Text TheLabel
		{
			get
			{
				if (_TheLabel == null)
				{
					_TheLabel = GetComponent<Text> ();
				}
				return _TheLabel;
			}
			set { _TheLabel = value; }
		}

		protected override void Start()
		{
			base.Start();

			TheLabel = gameObject.GetComponent<Text> ();
			BFDebug.AssertNotNull (TheLabel);

			// A null key, or one Language doesn't have, leaves the text from the scene unchanged.
			if (LocalizedTextKey != null && Language.Has(LocalizedTextKey))
			{
				string localizedText = Language.Get (LocalizedTextKey);
				TheLabel.text = localizedText;
			}

		}

		public string Text
		{
			get 
			{ 
				BFDebug.AssertNotNull (TheLabel);
				return TheLabel.text;
			}
			set 
			{ 
				BFDebug.AssertNotNull (TheLabel);
				TheLabel.text = value; 
			}
		}


		public void DoPulseAnimation()
		{
			StartCoroutine(ScaleUpDown());
		}

		/// <summary>
		/// The object grows to 1.75x with an ease-out over 0.15 s, waits, then shrinks back to 1x
		/// with an ease-in over another 0.15 s, which is about 0.3 s of scaled time.
		/// </summary>
		IEnumerator ScaleUpDown()
		{
			const float scaleTime = .15f;
			LeanTween.scale(gameObject, new Vector3(1.75f, 1.75f, 1.75f), scaleTime).setEase(LeanTweenType.easeOutExpo);
			yield return new WaitForSeconds(scaleTime);
			LeanTween.scale(gameObject, new Vector3(1.0f,1.0f,1.0f), scaleTime).setEase(LeanTweenType.easeInExpo);
			yield return new WaitForSeconds(scaleTime);
		}

	}
}
