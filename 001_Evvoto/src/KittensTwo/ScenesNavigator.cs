/*
 * A scene stack built on UIElementNavigator. PushScene, ReplaceCurrentWith and PopScene go through
 * the base methods, so scenes are closed and opened with Close and Open. PushSceneAdditive closes
 * the current top as Push does, but opens the new scene with OpenAdditive. PopAdditiveScene
 * removes the top without reopening the scene below.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ScenesNavigator : UIElementNavigator, IScenesNavigator
	{
		public ScenesNavigator()
		{

		}

		public bool HasSceneWithName (string name)
		{
			foreach (IUIElement element in Elements)
			{
				// Every stacked element is cast to IScene, which throws if one is not.
				// string.Equals compares names ordinally and with case.
				var scene = (IScene)element;
				if (scene.Name.Equals (name))
					return true;
			}
			return false;
		}

		/// <summary>
		/// The initial scene is only marked open, not loaded. It is pushed directly onto the stack,
		/// so OpenTop does not run.
		/// </summary>
		public void SetInitialScene (IScene scene)
		{
			BFDebug.Assert (Elements.Count == 0);
			BFDebug.AssertNotNull (scene);
			scene.OpenedAsInitialScene ();
			Elements.Push (scene);
		}

		public IScene CurrentScene {get{ return (IScene)TopElement;}}

		public void PushScene (IScene scene)
		{
			BFDebug.AssertNotNull (scene);
			Push (scene);
		}

		public void PushSceneAdditive (IScene scene)
		{
			BFDebug.AssertNotNull (scene);
			if (Elements.Count > 0)
				CloseTopForPush ();
			Elements.Push (scene);
			scene.OpenAdditive ();
		}

		public void ReplaceCurrentWith (IScene scene)
		{
			BFDebug.AssertNotNull (scene);
			SwitchTop (scene);
		}

		public void PopScene ()
		{
			Pop ();
		}

		/// <summary>
		/// Unlike PopScene, this does not reopen the scene below, and there is no check that a
		/// scene will remain on the stack.
		/// </summary>
		public void PopAdditiveScene ()
		{
			CloseTopForPop ();
			Elements.Pop ();
		}
	}
}
