/*
 * A serializable base with one private and one public basic string property, compared by value so
 * round trips can be checked.
 */
using System;
using UnityEngine;


namespace Evvoto.Framework
{
	public class TestSerializableBase
	{
		public TestSerializableBase()
		{
			// Unity's integer Random.Range excludes the upper bound, so this is a value from 1 to
			// 999; two fresh instances usually differ, so equality after a round trip shows the
			// private property was restored.
			PrivatePropertyBase = string.Empty + UnityEngine.Random.Range(1, 1000);
		}
		

		[SerializedBasicType]
		private string PrivatePropertyBase {get;set;}
		[SerializedBasicType]
		public string PublicPropertyBase {get;set;}

		public override bool Equals (object obj)
		{
			if (obj == null) {
				return false;
			}
			if(ReferenceEquals(this, obj))
			{
				return true;
			}
			if (!obj.GetType ().Equals(typeof(TestSerializableBase)) && !obj.GetType().IsSubclassOf(typeof(TestSerializableBase))) {
				return false;
			}
			var otherObj = (TestSerializableBase)obj;
			return PrivatePropertyBase == otherObj.PrivatePropertyBase && PublicPropertyBase == otherObj.PublicPropertyBase;
		}
		
		public override int GetHashCode ()
		{
			return (PrivatePropertyBase != null? PrivatePropertyBase.GetHashCode() : 0) ^ 
				(PublicPropertyBase != null? PublicPropertyBase.GetHashCode() : 0);
		}
	}
}
