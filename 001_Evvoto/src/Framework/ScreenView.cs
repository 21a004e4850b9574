/*
 * The base for prefab-built screen views. On Start it finds its CanvasGroup, runs the enter
 * callback, and plays an opening animation and sound. Close reverses the animation; once the
 * content has shrunk, it runs the close callback and destroys the game object. Escape is handled
 * only by the last ScreenView among its siblings. Enable and Disable switch input on or off
 * through the CanvasGroup. Order maps onto the Canvas sorting order.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Evvoto.Framework
{
	public interface IScreenView
	{
		int Order { get; set; }
        void Enable();
        void Disable();
        bool IsEnabled { get; }
        void Close();
        Action OnCloseAction { get; set; }
        Action OnEnterAction { get; set; }
	}

	public class ScreenView : InjectedView, IScreenView
	{
		public ScreenView ()
		{
		}

        public Action OnCloseAction{ get; set; }
		public Action OnEnterAction{ get; set; }
		
		[SerializeField] protected Image BackgroundImage;
        [SerializeField] protected RectTransform ContentTransform;
		CanvasGroup CanvasGroup { get; set; }
		
		[Inject]
		public IScenesNavigator ScenesNavigator { get; set; }

		/// <summary>
		/// The CanvasGroup must be found before the enter callback runs. Through Screen and the
		/// screens navigator, that callback leads to Enable being called on this view and Disable
		/// on the previous top view.
		/// </summary>
		protected override void Start ()
        {
			base.Start();
            
			CanvasGroup = gameObject.GetComponent<CanvasGroup> ();
			BFDebug.AssertNotNull (CanvasGroup);
			this.Execute (OnEnterAction);

            if(BackgroundImage != null)
            {
                // The backdrop fades from clear to black at alpha 192 of 255 (about 75%) over 0.25
                // s, after a 0.1 s delay.
                BackgroundImage.color = Color.clear;
                LeanTween.color(BackgroundImage.rectTransform, new Color32(0x00, 0x00, 0x00, 192), 0.25f).setDelay(0.1f);
            }
            
			if(ContentTransform != null)
            {
                // The content grows from a tenth of its size to full size, with the same delay and
                // duration as the backdrop.
                ContentTransform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                LeanTween.scale(ContentTransform, Vector3.one, 0.25f).setDelay(0.1f);
            }
            PlayOpeningSound ();
        }
        
        protected override void Update ()
        {
            // The loop scans siblings from the last one backward and stops at the first ScreenView
            // it finds. Only if that view is this one does it act, so one Escape press closes a
            // single view. Invoke calls the method by its name string, which must stay
            // "BackButtonPushed".
            if (Input.GetKeyDown (KeyCode.Escape) && transform.parent)
            {
                Transform parent = transform.parent;
                for (int i = parent.childCount - 1; i >= 0; i--)
                {
                    Transform child = parent.GetChild (i);
                    ScreenView childScreenView = child.GetComponent<ScreenView> ();
                    if (childScreenView != null)
                    {
                        if (childScreenView == this)
                            Invoke ("BackButtonPushed", 0.02f);    
                        break;
                    }
                }
            }
			base.Update ();
        }
        
        public int Order
        {
	        get
	        {
		        return gameObject.GetComponent<Canvas>().sortingOrder;
	        }
	        set
	        {
		        gameObject.GetComponent<Canvas>().sortingOrder = value;
	        }
        }

        public virtual void PlayOpeningSound ()
        {
			SoundPlayer.PlaySound(SoundIdentifier.SFX_POPUP);
        }

        public virtual void BackButtonPushed()
        {
			Close ();
        }

        public virtual void CloseScene()
        {
			ScenesNavigator.PopScene ();
        }

        /// <summary>
        /// Without ContentTransform the view closes at once. With it, EndClose waits for the 0.15 s
        /// shrink, while the backdrop fades alongside.
        /// </summary>
        public virtual void Close()
        {
            if (BackgroundImage != null)
            {
                LeanTween.color(BackgroundImage.rectTransform, Color.clear, 0.15f);
            }
            
            if (ContentTransform != null)
            {
                LeanTween.scale(ContentTransform, new Vector3(0.1f, 0.1f, 0.1f), 0.15f).setOnComplete(EndClose);
            }
            else
            {
                EndClose();
            }
        }

        /// <summary>
        /// The close callback runs before Destroy, while the game object still exists.
        /// </summary>
        void EndClose ()
        {
			this.Execute (OnCloseAction);
			Destroy (gameObject);
		}
		
        public virtual void Enable()
        {
	        BFDebug.Trace ();
            CanvasGroup.interactable = true;
        }
        
        public virtual void Disable()
        {
	        BFDebug.Trace ();
            CanvasGroup.interactable = false;
        }

        /// <summary>
        /// Returns false until Start has assigned the CanvasGroup.
        /// </summary>
        public bool IsEnabled
        {
	        get
	        {
		        if (CanvasGroup == null)
			        return false;
		        return CanvasGroup.interactable;
	        }
        }
    }
}
