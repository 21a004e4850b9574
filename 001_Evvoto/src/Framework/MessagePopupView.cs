/*
 * A popup view that shows a title, a message and a chosen set of buttons, built on the ScreenView
 * base. One of three mode methods decides which buttons are visible and where OK sits. Ok and
 * Cancel run their callback first and then start the base close animation, so the callback runs
 * while the popup is still on screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.Framework
{
	public class MessagePopupView : ScreenView {

		[SerializeField]
        private BFButton OverlayAllCloseButton;
        
        [SerializeField]
        private BFLabel TitleLabel;
        
        [SerializeField]
        private BFLabel MessageLabel;

        [SerializeField] protected BFButton OKButton;
        [SerializeField]
        private BFButton CancelButton;

        public Action OkAction{ get; set; }
        public Action CancelAction{ get; set; }
        
        public string Title
        {
	        get { return TitleLabel.Text; }
	        set { TitleLabel.Text = value; }
        }

        public string Message
        {
	        get { return MessageLabel.Text; }
	        set { MessageLabel.Text = value; }
        }

        /// <summary>
        /// Only the overlay button stays visible, so the popup has neither OK nor Cancel to press.
        /// </summary>
        public void SetNotButtonsMode()
	    {
			OverlayAllCloseButton.Visible = true;
			CancelButton.Visible = false;
			OKButton.Visible = false;
	    }

	    /// <summary>
	    /// Centres OK at x = 0 and keeps its y. OK's Visible flag is left as it is, so it keeps
	    /// whatever state an earlier mode gave it.
	    /// </summary>
	    public void SetOkMode()
	    {
			OverlayAllCloseButton.Visible = false;
			CancelButton.Visible = false;
		    
		    var pos1 = OKButton.Position;
		    OKButton.Position = new Vector2(0f, pos1.y);
	    }

	    /// <summary>
	    /// Moves OK 55 units left of centre and keeps its y. SetOkMode moves it back to 0.
	    /// </summary>
	    public void SetOkCancelMode()
	    {
		    OverlayAllCloseButton.Visible = false;
		    CancelButton.Visible = true;
		    var pos1 = OKButton.Position;
		    OKButton.Position = new Vector2(-55f, pos1.y);
	    }

	    public virtual void Ok()
	    {
			this.Execute (OkAction);
			Close ();
	    }
	    
	    public virtual void Cancel()
	    {
			this.Execute (CancelAction);
			Close ();
	    }
    }
}
