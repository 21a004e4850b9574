/*
 * Looks up the sibling Image and BFImageSpriteLoader, and lets callers point the loader at a new
 * asset name and reload it, with an optional callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.Framework
{
	public class BFSprite : InjectedView
	{
		protected Image _Image;
		protected BFImageSpriteLoader _Loader;
		
		protected Image Image
		{
			get
			{
				if (_Image == null)
				{
					_Image = gameObject.GetComponent<Image> ();
				}
				return _Image;
			}
			set
			{
				_Image = value; 
			}
		}
		
		protected BFImageSpriteLoader Loader
		{
			get
			{
				if (_Loader == null)
				{
					_Loader = gameObject.GetComponent<BFImageSpriteLoader> ();
				}
				return _Loader;
			}
			set { _Loader = value; }
		}

		
		public void ReloadWithName(string name, Action executeWhenFinished=null)
		{
			BFDebug.AssertNotNull(name);
			BFDebug.AssertNotNull(Loader);
			
			// The reload is skipped when a sprite is already shown under the same name, and
			// executeWhenFinished is not invoked in that case.
			if (Image.sprite != null && Loader.AssetName == name) 
				return;

			Loader.AssetName = name;
			Loader.ReloadAsset( executeWhenFinished );
		}
	}
}
