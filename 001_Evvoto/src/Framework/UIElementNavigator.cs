/*
 * A stack of UI elements in which only the top is open. Push closes the current top and opens the
 * new one. Pop closes and removes the top, then reopens the one below. SwitchTop replaces the top.
 * Subclasses can override what closing for a push or a pop means, and what opening the top does.
 */
using System.Collections.Generic;

namespace Evvoto.Framework
{
	public interface IUIElement
	{
		void Open ();
		void Close();
		bool IsOpen{ get; }
	}

	public interface IUIElementNavigator
	{	
		void Pop();
		void Push (IUIElement element);
		void SwitchTop(IUIElement element);
	}
	public class UIElementNavigator : IUIElementNavigator
	{
		public UIElementNavigator()
		{
			Elements = new Stack<IUIElement> ();
		}

		protected Stack<IUIElement> Elements{ get; set; }

		public void Pop()
		{
			BFDebug.Trace ();
			// Pop needs at least two elements, so that a top remains to reopen after the removal.
			BFDebug.Assert (Elements.Count > 1);
			CloseTopForPop ();
			Elements.Pop ();
			OpenTop ();
		}

		public void Push (IUIElement element)
		{
			if (Elements.Count > 0)
				CloseTopForPush ();
			Elements.Push (element);
			OpenTop ();
		}

		public void SwitchTop(IUIElement element)
		{
			BFDebug.Assert (Elements.Count > 0);
			// This calls CloseTop directly, not the overridable CloseTopForPop. The Push that
			// follows then runs CloseTopForPush on the element that was below the old top, before
			// the new element opens.
			CloseTop ();
			Elements.Pop ();
			Push (element);
		}

		protected virtual void OpenTop ()
		{
			BFDebug.AssertNotNull(TopElement);
			TopElement.Open ();
		}

		/// <summary>
		/// Closes the top only when it is open, so closing an already closed top does nothing.
		/// </summary>
		void CloseTop ()
		{
			BFDebug.AssertNotNull(TopElement);
			if (TopElement.IsOpen)
				TopElement.Close ();
		}
		protected virtual void CloseTopForPush()
		{
			CloseTop ();
		}

		protected virtual void CloseTopForPop()
		{
			CloseTop ();
		}

		protected IUIElement TopElement
		{
			get
			{
				BFDebug.Assert (Elements.Count > 0);
				return Elements.Peek ();
			}
		}
	}
}
