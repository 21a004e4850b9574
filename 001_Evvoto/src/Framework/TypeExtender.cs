/*
 * Finds the properties marked with one of four serialization attributes across a type and each of
 * its base types, and hands each one to a visitor method chosen by attribute kind.
 * AllHierarchyProperties collects the public and non-public instance properties declared on the
 * type, then on each base type up to object. HasSerializedProperties and
 * AcceptSerializedPropertiesVisitor both walk that combined list. The visitor checks attributes in
 * a fixed order: basic type, association, reference, then association list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evvoto.Framework
{
	public static class TypeExtender
	{
		/// <summary>
		/// Stops at the first property carrying any of the four attributes. It returns false when
		/// none do, including when the type has no properties at all.
		/// </summary>
		public static bool HasSerializedProperties(this object receiver)
		{
			List<PropertyInfo> properties = AllHierarchyProperties(receiver.GetType());
			foreach (PropertyInfo p in properties)
			{
				var flag = p.GetCustomAttributes(typeof(SerializedBasicTypeAttribute), false).Length > 0 ||
					p.GetCustomAttributes(typeof(SerializedAssociation), false).Length > 0 ||
						p.GetCustomAttributes(typeof(SerializedAssociationList), false).Length > 0 ||
						p.GetCustomAttributes(typeof(SerializedReference), false).Length > 0;
				if (flag)
				{
					return true;
				}
			}
			return false;
		}

		static bool IsSerializedProperty(this PropertyInfo property)
		{
			return (property.IsSerializedBasicType() || property.IsSerializedReference() || property.IsSerializedAssociation() || property.IsSerializedAssociationList());
		}

		static bool ContainsCustomAttributeOfType(this PropertyInfo receiver, Type t)
		{
			return receiver.GetCustomAttributes(t, false).Length > 0;
		}

		static bool IsSerializedBasicType(this PropertyInfo property)
		{
			return property.ContainsCustomAttributeOfType(typeof(SerializedBasicTypeAttribute));
		}

		static bool IsSerializedAssociation(this PropertyInfo property)
		{
			return property.ContainsCustomAttributeOfType(typeof(SerializedAssociation));
		}

		static bool IsSerializedReference(this PropertyInfo property)
		{
			return property.ContainsCustomAttributeOfType(typeof(SerializedReference));
		}

		static bool IsSerializedAssociationList(this PropertyInfo property)
		{
			return property.ContainsCustomAttributeOfType(typeof(SerializedAssociationList));
		}
		/// <summary>
		/// target is passed to the visitor as given and never inspected here. Properties are
		/// visited derived-first: those declared on theType, then those of each base type in turn.
		/// </summary>
		public static void AcceptSerializedPropertiesVisitor(this Type theType, object target, ISerializedPropertiesVisitor visitor, object parameters = null)
		{
			BFDebug.AssertNotNull(theType, "Type must not be null");
			BFDebug.AssertNotNull(visitor, "Visitor must not be null");
			var properties = AllHierarchyProperties(theType);
			foreach(PropertyInfo p in properties)
			{
				// Because this is an else-if chain, a property with several serialization
				// attributes gets only one visit, the first matching kind in this order.
				if (IsSerializedBasicType(p))
				{
					visitor.VisitBasicType(target, p, parameters);
				}
				else if (IsSerializedAssociation(p))
				{
					visitor.VisitAssociation(target, p, parameters);
				}
				else if (IsSerializedReference(p))
				{
					visitor.VisitReference(target, p, parameters);
				}
				else if (IsSerializedAssociationList(p))
				{
					visitor.VisitAssociationList(target, p, parameters);
				}
			}
		}

		/// <summary>
		/// Uses the object's runtime type, so properties declared on subclasses are included.
		/// </summary>
		public static void AcceptSerializedPropertiesVisitorOnType(this object objectWithProperties, ISerializedPropertiesVisitor visitor, object parameters = null) {
			objectWithProperties.GetType().AcceptSerializedPropertiesVisitor(objectWithProperties, visitor, parameters);
		}

		static List<PropertyInfo> Properties(this Type theType)
		{
			// NonPublic is included so private properties, such as Inventory's dictionaries, are
			// serialized too. DeclaredOnly: an inherited property is taken from the type that
			// declares it, where its private setter can be seen.
			PropertyInfo[] properties = theType.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			List<PropertyInfo> list = new List<PropertyInfo>();
			list.AddRange(properties);
			return list;
		}
		/// <summary>
		/// Adds each base type's declared properties up to, but not including, object.
		/// </summary>
		static List<PropertyInfo> AllHierarchyProperties(this Type theType)
		{
			BFDebug.AssertNotNull(theType);
			// The list starts with theType's own declarations, and each loop pass appends the next
			// base type's declarations.
			List<PropertyInfo> r = theType.Properties();
			Type baseType = theType.BaseType;
			// Stops at object, or at a null BaseType, which an interface type has.
			while(baseType != null && (!baseType.Equals(typeof(System.Object))) ){
				r.AddRange(baseType.Properties());
				baseType = baseType.BaseType;
			}
			return r;
		}
	}
}
