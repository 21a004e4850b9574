/*
 * Two classes whose properties carry the SerializedBasicType, SerializedAssociation,
 * SerializedAssociationList and SerializedReference attributes. TestObject fills its strings,
 * numbers and associations with random values when constructed. It overrides Equals to compare
 * them member by member. TestInvalidObject only puts SerializedReference on a plain string
 * property.
 */
using System.Collections.Generic;
using Evvoto.KittensTwo;
using UnityEngine;

namespace Evvoto.Framework
{
	/// <summary>
	/// Holds a single public string property marked SerializedReference, which no code here sets.
	/// </summary>
	public class TestInvalidObject
	{
		public TestInvalidObject()
		{
		}
	
		[SerializedReference]
		public string InvalidProperty { get; set; }
	}

	public class TestObject
    {
		public TestObject()
		{
			// Random.Range with int arguments excludes the upper bound, so values run from
			// int.MinValue to int.MaxValue - 1. The strings are these numbers written as text.
			PublicString = "" + Random.Range(int.MinValue, int.MaxValue);
			PrivateString = "" + Random.Range(int.MinValue, int.MaxValue);
			
			PublicInt = Random.Range(int.MinValue, int.MaxValue);
			PrivateInt = Random.Range(int.MinValue, int.MaxValue);
			
			// The floats receive a random int converted to float, which rounds large values. A
			// float has 24 bits of precision, so 2,000,000,001, for example, becomes
			// 2,000,000,000.
			PublicFloat = Random.Range(int.MinValue, int.MaxValue);
			PrivateFloat = Random.Range(int.MinValue, int.MaxValue);
        
			// The longs are also drawn only from the int range.
			PublicLong = Random.Range(int.MinValue, int.MaxValue);
			PrivateLong = Random.Range(int.MinValue, int.MaxValue);
			
			PublicAssociation = new TestAssociation();
			PublicAssociation.PublicString = "" + Random.Range(int.MinValue, int.MaxValue);
			
			PrivateAssociation = new TestAssociation();
			PrivateAssociation.PublicString = "" + Random.Range(int.MinValue, int.MaxValue);
			
			PublicListOfAssociations = new List<TestAssociation>();
			// i runs from 1 to 9, so each association list holds nine entries.
			for (int i = 1; i < 10; i++)
			{
				var ta = new TestAssociation();
				ta.PublicString = "" + Random.Range(int.MinValue, int.MaxValue);
				PublicListOfAssociations.Add(ta);
			}
			
			PrivateListOfAssociations = new List<TestAssociation>();
			for (int i = 1; i < 10; i++)
			{
				var ta = new TestAssociation();
				ta.PublicString = "" + Random.Range(int.MinValue, int.MaxValue);
				PrivateListOfAssociations.Add(ta);
			}
		}

        [SerializedBasicType]
		public string PublicString
        {
            get; set;
        }

		[SerializedBasicType]
		public int PublicInt
		{
			get; set;
		}

		[SerializedBasicType]
		public float PublicFloat
		{
			get; set;
		}

		[SerializedBasicType]
		string PrivateString
		{
            get; set;
        }
		
		[SerializedBasicType]
		int PrivateInt
		{
            get; set;
        }
		
		[SerializedBasicType]
		float PrivateFloat
		{
            get; set;
        }

		[SerializedBasicType]
		long PrivateLong
		{
			get; set;
		}

		[SerializedBasicType]
		public long PublicLong
		{
			get; set;
		}

		/// <summary>
		/// The constructor never sets the string, int and uint lists or the dictionary, so they
		/// start as null.
		/// </summary>
		[SerializedBasicType]
		public List<string> PublicListOfStrings
		{
			get; set;
		}

		[SerializedBasicType]
		public List<int> PublicListOfInts
		{
			get; set;
		}

		[SerializedBasicType]
		public List<uint> PublicListOfUInts
		{
			get; set;
		}

		[SerializedBasicType]
		public Dictionary<string,float> PublicDictOfStringFloat
		{
			get; set;
		}

		[SerializedAssociation]
		public TestAssociation PublicAssociation
		{
            get; set;
        }

		[SerializedAssociation]
		TestAssociation PrivateAssociation
		{
            get; set;
        }

		[SerializedAssociationList]
		public List<TestAssociation> PublicListOfAssociations
		{
            get; set;
        }

		[SerializedAssociationList]
		List<TestAssociation> PrivateListOfAssociations
		{
            get; set;
        }

		/// <summary>
		/// The constructor does not set this reference, so it starts as null.
		/// </summary>
		[SerializedReference]
		public KittenDef ReferencedKittenDef
		{
			get; set;
		}

		public string GetPrivateString
		{
			get { return PrivateString; }
		}

		public int GetPrivateInt
		{
			get { return PrivateInt; }
		}

		public float GetPrivateFloat
		{
			get { return PrivateFloat; }
		}

		public long GetPrivateLong
		{
			get { return PrivateLong; }
		}

		/// <summary>
		/// Returns object's reference-based hash rather than one built from the values that Equals
		/// compares.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Both objects must have exactly the same runtime type. The private string, the public
		/// string and both associations must be non-null on this side, because their Equals is
		/// called on them. The int list, uint list, dictionary and ReferencedKittenDef are not
		/// compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (obj.GetType() != GetType())
				return false;

			var otherObj = (TestObject)obj;

			// Lists must have the same length to match; a null PublicListOfStrings only matches
			// another null list.
			if ((PublicListOfStrings == null) != (otherObj.PublicListOfStrings == null))
				return false;
			if (PublicListOfStrings != null && PublicListOfStrings.Count != otherObj.PublicListOfStrings.Count)
				return false;
			for (int i = 0; PublicListOfStrings != null && i < PublicListOfStrings.Count; i++)
			{
				if (!PublicListOfStrings [i].Equals (otherObj.PublicListOfStrings [i]))
					return false;
			}

			// The association lists get no null check; the constructor always sets them, and the
			// counts must match before the element-by-element pass.
			if (PrivateListOfAssociations.Count != otherObj.PrivateListOfAssociations.Count)
				return false;
			for (int i = 0; i < PrivateListOfAssociations.Count; i++)
			{
				if (!PrivateListOfAssociations [i].Equals (otherObj.PrivateListOfAssociations [i]))
					return false;
			}
			
			if (PublicListOfAssociations.Count != otherObj.PublicListOfAssociations.Count)
				return false;
			for (int i = 0; i < PublicListOfAssociations.Count; i++)
			{
				if (!PublicListOfAssociations [i].Equals (otherObj.PublicListOfAssociations [i]))
					return false;
			}

			// PublicString, PublicInt and PublicFloat are compared along with the private values.
			bool pfEquals = PrivateFloat.Equals(otherObj.PrivateFloat) && PublicFloat.Equals(otherObj.PublicFloat);
			bool piEquals = PrivateInt.Equals(otherObj.PrivateInt) && PublicInt.Equals(otherObj.PublicInt);
			bool psEquals = PrivateString.Equals(otherObj.PrivateString);
			bool psEquals2 = PublicString.Equals(otherObj.PublicString);

			// Each association comparison defers to TestAssociation.Equals, called on this
			// object's value.
			bool piaEquals = PublicAssociation.Equals (otherObj.PublicAssociation);
			bool priaEquals = PrivateAssociation.Equals (otherObj.PrivateAssociation);

			bool prldEquals = PrivateLong.Equals(otherObj.PrivateLong);
			bool pldEquals = PublicLong.Equals(otherObj.PublicLong);

			// All eight results are computed before this line, so each comparison runs even after
			// an earlier one has already failed.
			return pfEquals && piEquals && psEquals && psEquals2 && piaEquals && priaEquals && prldEquals && pldEquals;
		}
    }
}
