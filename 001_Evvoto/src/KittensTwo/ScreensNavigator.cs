using System.Linq;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public interface IMenuController
	{
		void OpenScreen (IScreen screen);
		void CloseTopScreen ();
		void CloseAll ();
		void OpenAllInOrder ();
		
		IScreen TopScreen{get;}
	}

	public class ScreensNavigator : UIElementNavigator, IScreensNavigator
	{
		public ScreensNavigator()
		{

		}

		/// <summary>
		/// Pushing a screen only disables the one below, making it non-interactive; it stays open
		/// and visible.
		/// </summary>
		protected override void CloseTopForPush ()
		{
			var topScreen = (IScreen)TopElement;
			topScreen.Disable ();
		}

		/// <summary>
		/// The top screen is enabled again if it is already open, and it is never re-created.
		/// </summary>
		protected override void OpenTop ()
		{
			var topScreen = (IScreen)TopElement;
			BFDebug.Assert (topScreen.IsOpen);
			if (!topScreen.IsEnabled)
				topScreen.Enable ();
		}

		public void OpenScreen (IScreen screen)
		{
			Push (screen);
		}
		
		public void CloseTopScreen ()
		{
			Pop ();
		}

		/// <summary>
		/// Each screen's Close pops the navigator's stack, so this loop walks a copy of it taken
		/// before any screen is closed.
		/// </summary>
		public void CloseAll ()
		{
			foreach (IUIElement element in Elements.ToList ())
			{
				element.Close ();
			}
		}

		public void OpenAllInOrder ()
		{
			if (Elements.Count > 0)
				OpenTop ();
		}

		public IScreen TopScreen{get{ return (IScreen)TopElement;}}
	}
}
