/*
 * A serializable object with one basic string property, compared by value so that a round-tripped
 * copy can be checked against its source.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.Framework
{
	public class TestAssociation
	{
		public TestAssociation ()
		{
		}

		[SerializedBasicType]
		public string PublicString {get;set;}

		public override int GetHashCode ()
		{
			return base.GetHashCode();
		}

		public override bool Equals (object obj)
		{
			if (obj == null) {
				return false;
			}
			if (obj.GetType () != this.GetType()) {
				return false;
			}

			var test = (TestAssociation)obj;
			// Equality depends on PublicString alone, compared by value, and requires the exact
			// same runtime type.
			var isPublicStringEqual = string.Equals(PublicString, test.PublicString);
			return isPublicStringEqual;
		}
	}
}
