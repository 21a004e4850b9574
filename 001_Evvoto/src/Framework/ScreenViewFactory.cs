/*
 * Narrows ViewFactory to screen views: it asserts the type implements IScreenView, lets the base
 * instantiate the prefab, and casts the result. Because the method is declared new, a call through
 * an IViewFactory reference runs the base version instead.
 */
using System;
using System.Linq;

namespace Evvoto.Framework
{
    public interface IScreenViewFactory : IViewFactory
    {
        new IScreenView CreateView(Type viewType);
    }

    public class ScreenViewFactory : ViewFactory, IScreenViewFactory
    {
		public ScreenViewFactory ()
		{
		}
		
        public new IScreenView CreateView(Type viewType)
        {
	        BFDebug.Assert (viewType.GetInterfaces ().Contains (typeof(IScreenView)));
	        var view = base.CreateView (viewType);
	        return (IScreenView)view;
        }
    }
}
