/*
 * A scene is a named Unity level that can hold child scenes loaded additively on top of it, and it
 * uses a screens navigator for its screens. Open loads the level, then reopens each child
 * additively, then re-enables the top screen. Close marks the scene closed, closes its children
 * and screens, and unloads the level by name. OpenAdditive and OpenedAsInitialScene both require a
 * closed scene with no children; only OpenAdditive loads anything.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Evvoto.Framework
{
	public interface IScene : IUIElement
	{
		string Name{get;set;}
		void OpenAsChild (IScene parent);
		void AddChild (IScene child);
		void CloseChildWithName (string name);
		void OpenAdditive ();
		void OpenedAsInitialScene ();
	}
	
	public interface IScenesNavigator : IUIElementNavigator
	{
		bool HasSceneWithName (string name);
		void SetInitialScene (IScene scene);
		IScene CurrentScene{get;}
		void PushScene (IScene scene);
		void PushSceneAdditive (IScene scene);
		void ReplaceCurrentWith (IScene scene);
		void PopScene ();
		void PopAdditiveScene ();
	}

	public class Scene : IUIElement, IScene
	{
		public Scene (IApplication app, IUIElementNavigator sceneController, IScreensNavigator screensNav)
		{
			Application = app;
			Children = new List<IScene>();
			ScreensNavigator = screensNav;
		}

		public string Name { get; set; }
		public bool IsOpen { get; private set; }
		List<IScene> Children { get; set; }
		IScreensNavigator ScreensNavigator { get; set; }
		IApplication Application { get; set; }

		public void AddChild (IScene child)
		{
			Children.Add(child);
		}

		/// <summary>
		/// The name and a matching child must both exist, as the asserts check. Find returns the
		/// first child with that name, so when names repeat only that one is closed and removed.
		/// </summary>
		public void CloseChildWithName (string name)
		{
			BFDebug.AssertNotNull(name);
			IScene childToClose = Children.Find(s => s.Name == name);
			BFDebug.AssertNotNull(childToClose);
			childToClose.Close();
			Children.Remove(childToClose);
		}

		public void Open ()
		{
			// The main level loads first, so that the children opened additively after it are
			// kept rather than replaced by it, and the top screen is re-enabled.
			BFDebug.Assert(!IsOpen);
			Application.LoadLevel(Name);
			
			foreach (IScene child in Children) 
			{
				child.OpenAdditive();
			}
			
			ScreensNavigator.OpenAllInOrder();
			IsOpen = true;
		}

		/// <summary>
		/// The scene registers with the open parent before it loads, so a later Open of the parent
		/// reopens it among its children.
		/// </summary>
		public void OpenAsChild (IScene parent)
		{
			BFDebug.AssertNotNull(parent);
			BFDebug.Assert(parent.IsOpen);

			parent.AddChild(this);
			OpenAdditive();
		}
		
		/// <summary>
		/// IsOpen is set before the additive load is requested.
		/// </summary>
		public void OpenAdditive ()
		{
			BFDebug.Assert(!IsOpen);
			BFDebug.Assert(Children.Count == 0);
			IsOpen = true;
			Application.LoadLevelAdditive(Name);
		}

		/// <summary>
		/// Children are closed but stay in the Children list, so a later Open reloads each of them
		/// additively.
		/// </summary>
		public void Close ()
		{
			IsOpen = false;

			foreach (IScene child in Children) 
			{
				child.Close();
			}
			ScreensNavigator.CloseAll();
			SceneManager.UnloadScene(Name);
		}

		/// <summary>
		/// Marks the scene open without loading any level, unlike Open and OpenAdditive.
		/// </summary>
		public void OpenedAsInitialScene ()
		{
			BFDebug.Assert(!IsOpen);
			BFDebug.Assert(Children.Count == 0);
			IsOpen = true;
		}
	}
}
