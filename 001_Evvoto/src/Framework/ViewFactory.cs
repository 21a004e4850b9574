/*
 * Creates a view by instantiating the prefab at Prefabs plus the type name, through the injected
 * game-object factory. It returns that instance's component of the requested type, which the
 * asserts require to exist. The generic overload casts the result of the Type overload.
 */
using System;
using System.IO;
using UnityEngine;

namespace Evvoto.Framework
{
	public interface IViewFactory
	{
		T CreateView<T>() where T: InjectedView;
		InjectedView CreateView(Type viewType);
		IGameObjectsFactory GameObjectsFactory { get; set; }
	}

	public class ViewFactory : IViewFactory
	{
		public ViewFactory()
		{

		}

		[Inject]
		public IGameObjectsFactory GameObjectsFactory { get; set; }

		public T CreateView<T>() where T : InjectedView
		{
			return (T)CreateView(typeof(T));
		}

		public InjectedView CreateView(Type viewType)
		{
			// The type must be InjectedView itself or derive from it.
			BFDebug.Assert (viewType.Equals (typeof (InjectedView)) || viewType.IsSubclassOf (typeof (InjectedView)));

			var viewPath = Path.Combine("Prefabs", viewType.Name);

			var gameObject = GameObjectsFactory.InstantiatePrefab(viewPath);
			BFDebug.AssertNotNull (gameObject, "Cannot instantiate prefab " + viewType.Name);
			BFDebug.AssertNotNull (gameObject.GetComponent (viewType),"Game Object does not contain component: " + viewType.Name);

			// The instance is renamed to the bare type name, so every instance of one view type
			// gets the same name.
			gameObject.name = viewType.Name;
			return (InjectedView)gameObject.GetComponent (viewType);
		}
	}
}
