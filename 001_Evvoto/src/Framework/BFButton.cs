/*
 * Wraps the Unity UI Button on the same GameObject and looks up the sibling Button, Text and
 * BFButtonSpriteLoader components on first access. Start attaches a tap sound to the button's
 * click event unless Mute is set. IsEnabled switches interactability and, when DisabledSpriteName
 * is set, swaps the loader's asset between that name and the name it remembered while the button
 * was enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Evvoto.Framework
{
	public class BFButton : InjectedView
	{
		protected Button _TheButton;
		private Text _TheText;

		protected BFButtonSpriteLoader _Loader;
		
		[SerializeField] private string DisabledSpriteName;
		/// <summary>
		/// Holds the loader's asset name as captured while the button was still enabled, so that
		/// re-enabling can restore it; it stays null until the first capture.
		/// </summary>
		private string EnabledSpriteName { get; set; }

		[SerializeField]
		private bool Mute;

		#region Unity View thread
		
		protected Button TheButton
		{
			get
			{
				if (_TheButton == null) 
				{
					_TheButton = gameObject.GetComponent<Button>();
				}
				return _TheButton;
			}
			set { _TheButton = value; }
		}
		
		private Text TheText
		{
			get
			{
				if (_TheText == null) 
				{
					_TheText = gameObject.GetComponent<Text>();
				}
				return _TheText;
			}
		}
		
		protected override void Start()
		{
			base.Start ();
			
			// The sound is registered as a runtime listener, so it runs together with any other
			// handlers added to onClick.
			TheButton = gameObject.GetComponent<Button> ();
			BFDebug.AssertNotNull(TheButton);
			TheButton.onClick.AddListener (PlayDefaultTapSfx);
		}

		private void PlayDefaultTapSfx()
		{
			if (!Mute)
			{
				SoundPlayer.PlaySound (SoundIdentifier.SFX_BUTTON_TAP);
			}
		}
		
		/// <summary>
		/// Assigning through the setter replaces the whole event, including the one Start attached
		/// the tap sound to.
		/// </summary>
		public Button.ButtonClickedEvent onClick
		{
			get
			{
				return TheButton.onClick;
			}
			set
			{
				TheButton.onClick = value;
			}
		}
		
		protected BFButtonSpriteLoader Loader
		{
			get
			{
				if (_Loader == null)
				{
					_Loader = gameObject.GetComponent<BFButtonSpriteLoader> ();
				}
				return _Loader;
			}
			set { _Loader = value; }
		}
		
		public void ReloadWithName(string name)
		{
			BFDebug.AssertNotNull(name);
			BFDebug.AssertNotNull(Loader);
			
			Loader.AssetName = name;
			Loader.ReloadAsset();
		}
		
		public bool IsEnabled
		{
			get { return TheButton.interactable; }
			set
			{
				if (!String.IsNullOrEmpty(DisabledSpriteName))
				{
					// The sprite name is captured only while the button is still enabled, so
					// disabling it twice cannot overwrite the name with the disabled sprite. A
					// non-empty name sets the disabled tint to white, which shows the disabled
					// sprite without dimming.
					if (IsEnabled)
					{
						BFDebug.AssertNotNull(Loader);
						EnabledSpriteName = Loader.AssetName;
						if (!string.IsNullOrEmpty(EnabledSpriteName))
						{
							ColorBlock colors = TheButton.colors;
							colors.disabledColor = Color.white;
							TheButton.colors = colors;
						}
					}
					// A reload happens only when the name changes, and re-enabling does nothing if
					// no enabled name was ever captured.
					if (value == false && !Loader.AssetName.Equals(DisabledSpriteName))
						ReloadWithName(DisabledSpriteName);
					else if (value == true && EnabledSpriteName != null && !Loader.AssetName.Equals(EnabledSpriteName))
						ReloadWithName(EnabledSpriteName);
				}
				// Interactability is set on every call, after any sprite swap, whether or not a
				// disabled sprite is configured.
				TheButton.interactable = value;
			}
			
		}
		
		public string Text
		{
			get 
			{ 
				BFDebug.AssertNotNull (TheText);
				return TheText.text;
			}
			set 
			{ 
				BFDebug.AssertNotNull (TheText);
				TheText.text = value; 
			}
		}
		
		#endregion
	}
}
