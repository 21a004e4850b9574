/*
 * A screen wraps one screen view, which the view factory creates by type, and stacks itself in the
 * screens navigator. Open builds the view and gives it a sort order above every earlier view. The
 * push onto the navigator is deferred until the view runs its enter callback. Close pops the
 * navigator, which requires this screen to be the navigator's top.
 */
using System;
using System.Linq;

namespace Evvoto.Framework
{
	public interface IScreen : IUIElement
	{
		bool IsEnabled { get; }
		void Enable ();
		void Disable ();
		IScreenView Open (Type t);
		T Open<T> () where T : IScreenView;
	}

	public class Screen : IUIElement, IScreen
	{
		public Screen(IScreenViewFactory factory, IScreensNavigator navigator)
		{
			Viewfactory = factory;
			Navigator = navigator;
		}

		protected IScreenView View { get; set; }

		IScreenViewFactory Viewfactory { get; set; }
		IScreensNavigator Navigator { get; set; }

		public Type _ViewType;
		public Type ViewType
		{
			get
			{
				return _ViewType;
			}
			set
			{
				BFDebug.Assert (value.GetInterfaces ().Contains (typeof(IScreenView)));
				_ViewType = value;
			}
		}

		public bool IsOpen{ get; private set; }

		public bool IsEnabled
		{
			get
			{
				if (View == null)
					return false;

				return View.IsEnabled;
			}
		}

		public IScreenView Open(Type t)
		{
			BFDebug.AssertNotNull (t);
			ViewType = t;
			Open ();
			return View;
		}
		
		public T Open<T>() where T: IScreenView
		{
			Open (typeof(T));
			return (T)View;
		}

		/// <summary>
		/// This counter is shared by all screens and only ever increments, so each new view sorts
		/// above every view opened before it. For example, the third Open in a run gets order 3.
		/// </summary>
		static int GlobalOrder { get; set; }

		public void Open ()
		{
			BFDebug.AssertNotNull (ViewType);
			View = Viewfactory.CreateView (ViewType);
			IsOpen = true;
			View.Order = ++GlobalOrder;
			// The push happens only when the view fires OnEnterAction, which ScreenView does in
			// Start; until then the navigator does not hold this screen.
			View.OnEnterAction = () =>
			{
				Navigator.OpenScreen (this);
			};
		}

		public void Close ()
		{
			IsOpen = false;
			BFDebug.Assert (Navigator.TopScreen == this);
			Navigator.CloseTopScreen();
		}

		public void Enable ()
		{
			View.Enable ();
		}

		public void Disable ()
		{
			View.Disable ();
		}
	}
}
