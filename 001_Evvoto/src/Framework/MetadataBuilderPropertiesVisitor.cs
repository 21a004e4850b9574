/*
 * Collects a description of an object's serialized properties into Metadata, keyed by property
 * name, as TypeExtender walks the properties and calls one Visit method per property kind. Each
 * entry is a dictionary holding the PropertyInfo and a kind tag. Association and association-list
 * entries also hold the nested Metadata of a fresh visitor run over the associated type, so the
 * result is a tree. A later visit of the same property name overwrites the earlier entry.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Evvoto.Framework
{
	public class MetadataBuilderPropertiesVisitor : ISerializedPropertiesVisitor
	{
		public MetadataBuilderPropertiesVisitor ()
		{
		}

		private Dictionary<string, object> _Metadata { get; set; }
		/// <summary>
		/// Created on first read, so a visitor that visited nothing still yields an empty
		/// dictionary rather than null.
		/// </summary>
		public Dictionary<string, object> Metadata
		{
			get {
				if( null == _Metadata )
				{
					_Metadata = new Dictionary<string, object>();
				}
				return _Metadata;
			}
			private set {
				_Metadata = value;
			}
		}

		public void VisitBasicType (object target, PropertyInfo property, object parameters = null)
		{
			BFDebug.NotUsed( target );
			Dictionary<string,object> propertyMetadata = new Dictionary<string, object>();
			propertyMetadata["property"] = property;
			propertyMetadata["property-type"] = "basic-type";
			Metadata[property.Name] = propertyMetadata;
		}

		public void VisitAssociation (object target, PropertyInfo property, object parameters = null)
		{
			BFDebug.NotUsed( target );
			Dictionary<string,object> propertyMetadata = new Dictionary<string, object>();
			propertyMetadata["property"] = property;
			propertyMetadata["property-type"] = "association";
			MetadataBuilderPropertiesVisitor visitor = new MetadataBuilderPropertiesVisitor();

			// With a live value the walk follows its runtime type; with no target or a null value
			// it falls back to the declared property type.
			if( null != target )
			{
				object value = property.GetValue(target,null);
				if( null != value )
				{
					TypeExtender.AcceptSerializedPropertiesVisitorOnType(value,visitor);
				} 
				else
				{
					TypeExtender.AcceptSerializedPropertiesVisitor(property.PropertyType,null,visitor);
				}
			} 
			else
			{
				TypeExtender.AcceptSerializedPropertiesVisitor(property.PropertyType,null,visitor);
			}

			propertyMetadata["association-metadata"] = visitor.Metadata;
			Metadata[property.Name] = propertyMetadata;
		}

		public void VisitAssociationList (object target, PropertyInfo property, object parameters = null)
		{
			BFDebug.NotUsed( target );
			Dictionary<string,object> propertyMetadata = new Dictionary<string, object>();
			propertyMetadata["property"] = property;
			propertyMetadata["property-type"] = "association-list";
			MetadataBuilderPropertiesVisitor visitor = new MetadataBuilderPropertiesVisitor();

			// The element type is sampled from the first item only. An empty or null list, or a
			// null first item, falls back to the property's declared type, which here is the list
			// type itself.
			System.Collections.IList value = (null != target) ? (System.Collections.IList)(property.GetValue(target,null)) : null;
			
			if( null != value )
			{
				object item = value.Count > 0 ? value[0] : null;
				if( null != item )
				{
					TypeExtender.AcceptSerializedPropertiesVisitorOnType(item,visitor);
				} 
				else
				{
					TypeExtender.AcceptSerializedPropertiesVisitor(property.PropertyType,null,visitor);
				}
			} 
			else
			{
				TypeExtender.AcceptSerializedPropertiesVisitor(property.PropertyType,null,visitor);
			}

			propertyMetadata["association-metadata"] = visitor.Metadata;
			Metadata[property.Name] = propertyMetadata;
		}

		public void VisitReference (object target, PropertyInfo property, object parameters = null)
		{
			BFDebug.NotUsed( target );
			Dictionary<string,object> propertyMetadata = new Dictionary<string, object>();
			propertyMetadata["property"] = property;
			propertyMetadata["property-type"] = "reference";
			Metadata[property.Name] = propertyMetadata;
		}
	}
}
