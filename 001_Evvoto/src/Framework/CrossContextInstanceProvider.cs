/*
 * Gives other contexts access to this context's types and instances by forwarding both GetInstance
 * overloads, unchanged, to the injection binder supplied at construction; nothing is cached here.
 */
using System;

namespace Evvoto.Framework
{
	/// <summary>
	/// Used to allow other contexts to access types and instances of this context!
	/// </summary>
	public class CrossContextInstanceProvider : ICrossContextInstanceProvider, strange.framework.api.IInstanceProvider
	{
		public CrossContextInstanceProvider(strange.extensions.injector.api.IInjectionBinder binder)
		{
			RootBinder = binder;
		}
		private strange.extensions.injector.api.IInjectionBinder RootBinder {get;set;}
		
		#region strange.framework.api.IInstanceProvider implementation
		public T GetInstance<T>()
		{
			return RootBinder.GetInstance<T> ();
		}
		public object GetInstance (Type key)
		{
			return RootBinder.GetInstance (key);
		}
		#endregion
	}
}
