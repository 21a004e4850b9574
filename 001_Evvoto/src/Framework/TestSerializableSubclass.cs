/*
 * Extends TestSerializableBase with its own private and public basic string properties, so that
 * serializing covers properties declared on both levels.
 */
using System;
using UnityEngine;

namespace Evvoto.Framework
{
	public class TestSerializableSubclass : TestSerializableBase
	{
		public TestSerializableSubclass() : base()
		{
			// A value from 1000 to 1999, a range apart from the base's 1 to 999.
			PrivateProperty = string.Empty + UnityEngine.Random.Range(1000, 2000);
		}

		[SerializedBasicType]
		private string PrivateProperty {get;set;}
		[SerializedBasicType]
		public string PublicProperty {get;set;}

		public override bool Equals (object obj)
		{
			if (obj == null) {
				return false;
			}
			if(ReferenceEquals(this, obj))
			{
				return true;
			}
			// Requires the exact subclass type, then compares the base properties through
			// base.Equals and this level's own properties.
			if (obj.GetType () != typeof(TestSerializableSubclass)) {
				return false;
			}
			var otherObj = (TestSerializableSubclass)obj;
			return base.Equals(otherObj) && PrivateProperty == otherObj.PrivateProperty && PublicProperty == otherObj.PublicProperty;
		}
		
		public override int GetHashCode ()
		{
			return (PrivateProperty != null? PrivateProperty.GetHashCode() : 0) ^ 
				(PublicProperty != null? PublicProperty.GetHashCode() : 0);
		}
	}
}
