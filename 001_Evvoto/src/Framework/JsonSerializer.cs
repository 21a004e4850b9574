/*
 * Turns objects into JSON and back by walking their Serialized*-marked properties with two
 * visitors. Serialize hands SerializePropertiesVisitor an empty dictionary to fill, tags it with a
 * marker key and writes it with MiniJSON. Deserialize parses the JSON, checks and drops the
 * marker, then lets HydratePropertiesVisitor set each property from the matching entry. Basic
 * values are stored directly, associations as the declared type's short name plus a nested JSON
 * string from a recursive Serialize, and references as a type name plus a Code looked up in the
 * definitions container on load. Both visitors derive each entry's key from the property name the
 * same way, so that derivation must stay identical on both sides.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.Reflection;


namespace Evvoto.Framework
{
	/// <summary>
	/// A Json serializer for objects!
	/// Any properties that should be serialized
	/// should be marked with one of the Serialized* attributes
	/// The user needs to provide an InstanceProvider from a strangeIoC.
	/// The instanceProvider will be used when Deserializing to create instances of the description classes;
	/// </summary>
	public class JsonSerializer : IJsonSerializer
	{
		/// <summary>
		/// Marker written into every serialized dictionary, including each nested association
		/// string; Deserialize asserts it is present, so JSON not produced by Serialize fails that
		/// check.
		/// </summary>
		private const string kContainsSerializedPropertyKey = "contains serialized properties";

		/// <summary>
		/// The instance provider creates GUID-tracked objects during hydration, and the container
		/// resolves reference properties by code; both are only handed on to each
		/// HydratePropertiesVisitor.
		/// </summary>
		public JsonSerializer(IGUIDInstanceProvider provider, IDefinitionsContainer repo)
		{
			InstanceProvider = provider;
			DefinitionsContainer = repo;
		}
		
		private IGUIDInstanceProvider InstanceProvider {get;set;}
		private IDefinitionsContainer DefinitionsContainer { get; set; }
		
		#region IJsonSerializer implementation
		public string Serialize (object toSerialize)
		{
			BFDebug.Assert (toSerialize.HasSerializedProperties(), "Object has No serialized properties: " + toSerialize);
			Dictionary<string,object> dict = new Dictionary<string, object> ();
			// A fresh visitor per call keeps Output separate; nested associations call Serialize
			// again and so get their own visitor and dictionary.
			var visitor = new SerializePropertiesVisitor (this);
			toSerialize.AcceptSerializedPropertiesVisitorOnType(visitor, dict);
			// Output is the same dictionary handed in on the line above, which the visitor records
			// on its first Visit call.
			visitor.Output[kContainsSerializedPropertyKey] = true;
			return MiniJSON.Json.Serialize(visitor.Output);
		}
		
		/// <summary>
		/// Fills an existing target rather than creating one, so callers obtain the instance first,
		/// as DiskGameLoader does through the instance provider; the same target is returned.
		/// </summary>
		public object Deserialize (object target, string json)
		{
			BFDebug.Assert (target.HasSerializedProperties(), "Object has No serialized properties: " + target);
			var deserialized = MiniJSON.Json.Deserialize(json);
			// The root must be a JSON object; anything else fails this cast.
			var deserializedDictionary = (Dictionary<string, object>) deserialized;
			BFDebug.Assert(deserializedDictionary.ContainsKey(kContainsSerializedPropertyKey));
			// Removed before hydration so that only property entries remain in the dictionary the
			// visitors read.
			deserializedDictionary.Remove(kContainsSerializedPropertyKey);
			HydratePropertiesFromDictionary (target, deserializedDictionary);
			return target;
		}
		
		/// <summary>
		/// Also usable on an already parsed dictionary without the marker; a new visitor per call
		/// carries the provider, the definitions container and this serializer for nested
		/// associations.
		/// </summary>
		public void HydratePropertiesFromDictionary(object target, Dictionary<string, object> dict)
		{
			var visitor = new HydratePropertiesVisitor(InstanceProvider, DefinitionsContainer, this);
			target.AcceptSerializedPropertiesVisitorOnType(visitor, dict);
		}
		#endregion

	}
	
	/// <summary>
	/// Reverse of SerializePropertiesVisitor: each Visit method reads its property's entry from the
	/// dictionary passed as parameters and sets the property, recursing through
	/// JsonSerializer.Deserialize for associations. Missing entries leave the property untouched.
	/// </summary>
	public class HydratePropertiesVisitor : ISerializedPropertiesVisitor
	{
		public HydratePropertiesVisitor(IGUIDInstanceProvider instanceProvider, IDefinitionsContainer definitionsContainer, IJsonSerializer serializer)
		{
			InstanceProvider = instanceProvider;
			DefinitionsContainer = definitionsContainer;
			JsonSerializer = serializer;
		}

		private IJsonSerializer JsonSerializer { get; set; }
		private IGUIDInstanceProvider InstanceProvider {get;set;}
		private IDefinitionsContainer DefinitionsContainer { get; set; }

		#region ISerializedPropertiesVisitor implementation

		/// <summary>
		/// Stores a plain value, converting the JSON-parsed object to the property's declared type:
		/// dictionaries and lists element by element, everything else with Convert.ChangeType.
		/// </summary>
		public void VisitBasicType (object target, PropertyInfo property, object parameters)
		{
			Dictionary<string, object> fromDictionary = (Dictionary<string,object>)parameters;
			// Key is the property name lowercased, e.g. GameVersion becomes gameversion, matching
			// how SerializePropertiesVisitor wrote it; two properties differing only in case would
			// share one key.
			string propertyKey = property.Name.RemoveWhiteSpaces().ToLower();
			// Assumes Dictionary<string,XXX>
			Action action = delegate {
				// Runs only after IfPropertyCanBeWrittenDo has confirmed the key exists, so this
				// lookup does not miss.
				var valueToSet = fromDictionary[propertyKey];
				object converted = valueToSet;
				var propertyType = property.PropertyType;
				var propertyTypeGenericTypeDef = propertyType.IsGenericType ?  propertyType.GetGenericTypeDefinition() : null;
				// Parsed JSON objects arrive with untyped keys and values, so a Dictionary<K,V>
				// property needs a rebuilt dictionary of the exact generic type; unsupported key
				// types yield null, which is logged here.
				if(propertyTypeGenericTypeDef == typeof(Dictionary<,>))
				{
					var keyType = propertyType.GetGenericArguments()[0];
					var valueType = propertyType.GetGenericArguments()[1];
					converted = ConvertToDictionary( (System.Collections.IDictionary)converted, keyType, valueType);
					if(converted == null)
					{
						UnityEngine.Debug.LogError("Cannot get value for property: " + property.Name + ". propertyType.GetGenericArguments is " + 
						                           MiniJSON.Json.Serialize(propertyType.GetGenericArguments()));
						UnityEngine.Debug.LogError("Value is " + MiniJSON.Json.Serialize(valueToSet));
					}
				}
				else if(propertyTypeGenericTypeDef == typeof(List<>))
				{
					var valueType = propertyType.GetGenericArguments()[0];
					// Parsed arrays arrive as List<object>; only float, int, uint and string
					// element types are converted, and any other element type yields null.
					converted = ConvertToList((List<object>)converted, valueType);
					if(converted == null)
					{
						UnityEngine.Debug.LogError("Cannot get value for property: " + property.Name + ". propertyType.GetGenericArguments is " + 
						                           MiniJSON.Json.Serialize(propertyType.GetGenericArguments()));
						UnityEngine.Debug.LogError("Value is " + MiniJSON.Json.Serialize(valueToSet));
					}
				}
				else
				{
					// Handles scalars, e.g. a JSON number parsed as long 3 becomes int 3 for an
					// int property; an incompatible value throws, which IfPropertyCanBeWrittenDo
					// logs and rethrows.
					converted = Convert.ChangeType(valueToSet, property.PropertyType);
				}
				
				
				if(converted == null)
				{

					UnityEngine.Debug.LogError("Cannot get value for property: " + property.Name + ". propertyType.GetGenericArguments is " + 
					                           propertyType.GetType() + " generic types " +
					                           MiniJSON.Json.Serialize(propertyType.GetGenericArguments()));
					UnityEngine.Debug.LogError("Value is " + MiniJSON.Json.Serialize(valueToSet));
				}
				// A null result has already been logged above with the property and raw value
				// before this assertion.
				BFDebug.AssertNotNull(converted);
				property.SetValue(target, converted, null);
			};
			// The action is deferred so that the writability check, the key check and the error
			// logging wrap every conversion above.
			IfPropertyCanBeWrittenDo (property, propertyKey, fromDictionary, action, "Hydrate basic property of object: " + target );
		}

		/// <summary>
		/// An association entry holds the declared type's short name and the target's own JSON
		/// string; the type is resolved by name, instantiated (reusing a GUID if present) and
		/// hydrated recursively.
		/// </summary>
		public void VisitAssociation (object target, PropertyInfo property, object parameters)
		{
			Dictionary<string, object> fromDictionary = (Dictionary<string,object>)parameters;
			string propertyKey = property.Name.RemoveWhiteSpaces().ToLower();
			Action action = delegate {
				var associationDict = (Dictionary<string, object>)fromDictionary[propertyKey];
				string className = (string)associationDict["association class-name"];
				string serialized = (string)associationDict["association serialization"];
				Type typeFromName = GetTypeWithName(className);
				object instance= GetInstanceOfTypeFromSerialization(typeFromName, serialized);
				property.SetValue(target, instance, null);
			};
			IfPropertyCanBeWrittenDo (property, propertyKey, fromDictionary, action, "Hydrate association " + 
			                          propertyKey + ", of object: " + target );
		}

		/// <summary>
		/// Same as VisitAssociation, but the entry holds a list of JSON strings, each turned into
		/// one element of a new List&lt;T&gt; whose T is resolved from the stored class name.
		/// </summary>
		public void VisitAssociationList (object target, PropertyInfo property, object parameters)
		{
			Dictionary<string, object> fromDictionary = (Dictionary<string,object>)parameters;
			string propertyKey = property.Name.RemoveWhiteSpaces().ToLower();
			Action action = delegate {
				var associationDict = (Dictionary<string, object>)fromDictionary[propertyKey];
				string className = (string)associationDict["association class-name"];
				var serializedCollection = associationDict["association serialization"] as IList;
				var innerType = GetTypeWithName(className);
				var listType = typeof(List<>);
				// Builds List<T> through reflection because T is only known at run time from the
				// stored name; the result must match the property's declared list type for
				// SetValue to succeed.
				var specificListType = listType.MakeGenericType(new Type[]{innerType});
				var collection = Activator.CreateInstance(specificListType) as IList;
				// Each entry is expected to be a string; every element's nested JSON is
				// deserialized separately.
				foreach(string serializedEntry in serializedCollection)
				{
					object entry =  GetInstanceOfTypeFromSerialization(innerType, serializedEntry);
					collection.Add(entry);
				}
				property.SetValue(target, collection, null);
			};
			IfPropertyCanBeWrittenDo (property, propertyKey, fromDictionary, action, "Hydrate association list: " + 
			                          propertyKey + ", of object: " + target );
		}

		/// <summary>
		/// References are not rebuilt from JSON: only the stored Code is read, and the existing
		/// definition with that code and type is fetched from the definitions container.
		/// </summary>
		public void VisitReference (object target, PropertyInfo property, object parameters)
		{
			Dictionary<string, object> fromDictionary = (Dictionary<string,object>)parameters;
			string propertyKey = property.Name.RemoveWhiteSpaces().ToLower();
			Action action = delegate {
				var referenceDict = (Dictionary<string, object>)fromDictionary[propertyKey];
				string className = (string)referenceDict["association class-name"];
				var serializedCode = referenceDict["Code"];
				// The code may be parsed as a wider number, so it is converted to int before the
				// lookup, e.g. long 12 becomes 12.
				int code = (int)Convert.ChangeType(serializedCode, typeof(int));
				var innerType = GetTypeWithName(className);
				var reference = DefinitionsContainer.DefinitionWithCode(innerType, code);
				property.SetValue(target, reference, null);
			};
			IfPropertyCanBeWrittenDo (property, propertyKey, fromDictionary, action, "Hydrate reference of object: " + target);
		}

		/// <summary>
		/// Copies every entry of the parsed dictionary into a new typed one using the given key and
		/// value converters; if two source keys convert to the same key, the later one overwrites
		/// the earlier.
		/// </summary>
		private Dictionary<TK, TV> ConvertToDictionaryUsingConverters <TK, TV> 
			(System.Collections.IDictionary d, Func<object, TK> keyConverter, Func<object, TV> valueConverter)
		{
			var dd = new Dictionary<TK, TV>();
			foreach(object key in d.Keys)
			{
				TK convertedKey = keyConverter( key );
				TV convertedValue = valueConverter( d [key] );
				dd[convertedKey] = convertedValue;
			}
			BFDebug.AssertNotNull(dd, "dict is " + d + " key type is : " + typeof(TK).Name + " value type is : " + typeof(TV).Name);
			return dd;
		}

		/// <summary>
		/// Maps each element through convert in order, keeping the list length; an empty input
		/// gives an empty list.
		/// </summary>
		private List<T> ConvertToList<T> (List<object> input, Func<object, T> convert)
		{
			var s = new List<T>();
			foreach(object o in input)
			{
				s.Add( convert(o) );
			}
			return s;
		}
		
		/// <summary>
		/// Picks converter pairs by the declared key and value types. Keys may be string, int, uint
		/// or float; values string, int, uint or float, and any other value type is kept as the raw
		/// parsed object. For example a Dictionary&lt;int,float&gt; property with JSON {"3": 1.5}
		/// gets key 3 via Convert.ToInt32 and value 1.5f via Convert.ToSingle.
		/// </summary>
		private object ConvertToDictionary (System.Collections.IDictionary theDict, Type keyType, Type valueType)
		{
			object resultDict = null;
			
			Func<object, string> convertToString = (object input) => {
				return Convert.ToString(input);
			};
			Func<object, int> convertToInt = (object input) => {
				return Convert.ToInt32(input);
			};
			Func<object, uint> convertToUInt = (object input) => {
				return Convert.ToUInt32(input);
			};
			Func<object, float> convertToFloat = (object input) => {
				return Convert.ToSingle(input);
			};
			Func<object, object> castToObject = (object input) => {
				return input;
			};
			
			
			// Switch over type combos
			// The not most efficient way of doing this, but is pretty readable
			if(keyType == typeof(string))
			{
				if(valueType == typeof(string))
				{
					resultDict = ConvertToDictionaryUsingConverters<string, string>(theDict, convertToString, convertToString);
				}
				else if(valueType == typeof(int))
				{
					resultDict = ConvertToDictionaryUsingConverters<string, int>(theDict, convertToString, convertToInt);
				}
				else if(valueType == typeof(uint))
				{
					resultDict = ConvertToDictionaryUsingConverters<string, uint>(theDict, convertToString, convertToUInt);
				}
				else if(valueType == typeof(float))
				{
					resultDict = ConvertToDictionaryUsingConverters<string, float>(theDict, convertToString, convertToFloat);
				}
				else
				{
					resultDict = ConvertToDictionaryUsingConverters<string, object>(theDict, convertToString, castToObject);
				}
			}
			else if(keyType == typeof(int))
			{
				if(valueType == typeof(string))
				{
					resultDict = ConvertToDictionaryUsingConverters<int, string>(theDict, convertToInt, convertToString);
				}
				else if(valueType == typeof(int))
				{
					resultDict = ConvertToDictionaryUsingConverters<int, int>(theDict, convertToInt, convertToInt);
				}
				else if(valueType == typeof(uint))
				{
					resultDict = ConvertToDictionaryUsingConverters<int, uint>(theDict, convertToInt, convertToUInt);
				}
				else if(valueType == typeof(float))
				{
					resultDict = ConvertToDictionaryUsingConverters<int, float>(theDict, convertToInt, convertToFloat);
				}
				else
				{
					resultDict = ConvertToDictionaryUsingConverters<int, object>(theDict, convertToInt, castToObject);
				}
			}
			else if(keyType == typeof(uint))
			{
				if(valueType == typeof(string))
				{
					resultDict = ConvertToDictionaryUsingConverters<uint, string>(theDict, convertToUInt, convertToString);
				}
				else if(valueType == typeof(int))
				{
					resultDict = ConvertToDictionaryUsingConverters<uint, int>(theDict, convertToUInt, convertToInt);
				}
				else if(valueType == typeof(uint))
				{
					resultDict = ConvertToDictionaryUsingConverters<uint, uint>(theDict, convertToUInt, convertToUInt);
				}
				else if(valueType == typeof(float))
				{
					resultDict = ConvertToDictionaryUsingConverters<uint, float>(theDict, convertToUInt, convertToFloat);
				}
				else
				{
					resultDict = ConvertToDictionaryUsingConverters<uint, object>(theDict, convertToUInt, castToObject);
				}
			}
			else if(keyType == typeof(float))
			{
				if(valueType == typeof(string))
				{
					resultDict = ConvertToDictionaryUsingConverters<float, string>(theDict, convertToFloat, convertToString);
				}
				else if(valueType == typeof(int))
				{
					resultDict = ConvertToDictionaryUsingConverters<float, int>(theDict, convertToFloat, convertToInt);
				}
				else if(valueType == typeof(uint))
				{
					resultDict = ConvertToDictionaryUsingConverters<float, uint>(theDict, convertToFloat, convertToUInt);
				}
				else if(valueType == typeof(float))
				{
					resultDict = ConvertToDictionaryUsingConverters<float, float>(theDict, convertToFloat, convertToFloat);
				}
				else
				{
					resultDict = ConvertToDictionaryUsingConverters<float, object>(theDict, convertToFloat, castToObject);
				}
			}
			else
			{
				// Any other key type asserts and leaves resultDict null, which the caller logs.
				BFDebug.Assert(false);
			}
			return resultDict;
		}
		
		/// <summary>
		/// Returns a typed List&lt;T&gt; for float, int, uint or string elements and null for any
		/// other element type.
		/// </summary>
		private object ConvertToList(List<object> list, Type valueType) 
		{
			object result = null;
			if(valueType == typeof(float))
			{
				Func<object, float> convertToFloat = (object input) => {
					return Convert.ToSingle(input);
				};
				result = ConvertToList(list, convertToFloat);
			}
			else if(valueType == typeof(int))
			{
				Func<object, int> convertToint = (object input) => {
					return Convert.ToInt32(input);
				};
				result = ConvertToList(list, convertToint);
			}
			else if(valueType == typeof(uint))
			{
				Func<object, uint> convertToUint = (object input) => {
					return Convert.ToUInt32(input);
				};
				result = ConvertToList(list, convertToUint);
			}
			else if(valueType == typeof(string))
			{
				Func<object, string> convertToString = (object input) => {
					return Convert.ToString(input);
				};
				result = ConvertToList(list, convertToString);
			}
			
			return result;
		}
		
		#endregion
		
		
		/// <summary>
		/// Runs the hydration action only when the dictionary has the property's key, after
		/// asserting the property has a setter; an absent key is skipped silently, so input lacking
		/// a property leaves that property's current value. Any exception is logged with the
		/// explanation, the key and the whole dictionary as JSON, then rethrown.
		/// </summary>
		private void IfPropertyCanBeWrittenDo(
			PropertyInfo property, string propertyKey, 
			Dictionary<string, object> inputDictionary, Action action, string actionExplanation = null)
		{
			try{
				BFDebug.Assert(property.CanWrite, "Property cannot be written");
				if (inputDictionary.ContainsKey(propertyKey)) {
					action();
				} 
			}
			catch(Exception e)
			{
				UnityEngine.Debug.LogError("Exception while trying to: " + 
				                           actionExplanation + "\nException is: " + e +
				                           "\nProperty is: " + propertyKey +
				                           "\nDictionary is " + MiniJSON.Json.Serialize(inputDictionary));
				throw e;
			}
		}
		
		/// <summary>
		/// Resolves a short class name by trying Evvoto.KittensTwo, Evvoto.Framework,
		/// Evvoto.Framework.Store and Evvoto.KittensTwo.Tests in that order; the first match wins,
		/// so a name found in two of them resolves to the earlier namespace. Type.GetType with a
		/// namespace-qualified name searches only the calling assembly and mscorlib.
		/// </summary>
		private Type GetTypeWithName (string className)
		{
			string path = "Evvoto.KittensTwo." + className;
			Type type = Type.GetType (path);
			if ((object)type == null) {
				path = "Evvoto.Framework." + className;
				type = Type.GetType (path);
			}
			if ((object)type == null) {
				path = "Evvoto.Framework.Store." + className;
				type = Type.GetType (path);
			}
			if ((object)type == null) {
				path = "Evvoto.KittensTwo.Tests." + className;
				type = Type.GetType (path);
			}
			
			BFDebug.Assert(type != null, "The class does not exist: " + className);
			return type;
		}
		
		/// <summary>
		/// Creates the instance for one nested association string: the JSON is parsed once just to
		/// read a GUID, the object is obtained through InstantiateType, and then the full string is
		/// passed to JsonSerializer.Deserialize to hydrate it.
		/// </summary>
		private object GetInstanceOfTypeFromSerialization (Type theType, string serialization)
		{
			BFDebug.AssertNotNull(theType);
			BFDebug.AssertNotNull(serialization);
			var deserialized = MiniJSON.Json.Deserialize (serialization);
			var guid = GetGUIDFromJson(deserialized);
			
			var result = InstantiateType(theType, guid);
			
			BFDebug.AssertNotNull(result);
			//Unity3dMiniJson -  does not retain the type of the root object, for dict, would return Dictionary<string,object>
			JsonSerializer.Deserialize (result, serialization);
			return result;
		}
		
		/// <summary>
		/// Returns the string under the provider's GUID key when the parsed root is a
		/// Dictionary&lt;string,object&gt; holding it, otherwise null; a non-object root also gives
		/// null.
		/// </summary>
		private string GetGUIDFromJson(object deserializedUsingJson)
		{
			string guid = null;
			Type resultType = deserializedUsingJson.GetType ();
			if (resultType.Equals(typeof(Dictionary<string,object>))) {
				var dict = deserializedUsingJson
						as Dictionary<string,object>;
				if ( dict.ContainsKey (InstanceProvider.GUIDKey)) {
					guid = (string)dict [InstanceProvider.GUIDKey];
				}
			}
			return guid;

		}
		
		/// <summary>
		/// Types the provider can build come from GetInstanceWithGUID, so a saved GUID can map back
		/// to an instance. Other types are created with FormatterServices.GetUninitializedObject,
		/// which skips constructors and field initializers, so their properties hold default values
		/// until hydrated; a GUID on such a type is asserted against.
		/// </summary>
		private object InstantiateType(Type theType, string guid = null)
		{
			BFDebug.AssertNotNull(theType);
			object result = null;
			if(InstanceProvider.CanGetInstanceOfType(theType))
			{
				var pair = InstanceProvider.GetInstanceWithGUID(theType, guid);
				result = pair.Value;
				BFDebug.AssertNotNull(pair.Key);	
			}
			else
			{
				BFDebug.Assert(guid == null,  "Cannot have a GUID from a basic type (one that cannot be instantiated by the instance provider)");
				result = FormatterServices.GetUninitializedObject(theType);
			}
			BFDebug.AssertNotNull(result);
			return result;
		}
		
	}
	
	/// <summary>
	/// Writes each visited property into the dictionary passed as parameters; the first Visit call
	/// records that dictionary in Output, which JsonSerializer.Serialize then reads.
	/// </summary>
	public class SerializePropertiesVisitor : ISerializedPropertiesVisitor
	{
		public SerializePropertiesVisitor(IJsonSerializer jsonSerializer)
		{
			JsonSerializer = jsonSerializer;
		}
		
		private IJsonSerializer JsonSerializer { get; set; }
		/// <summary>
		/// Set once, by whichever Visit method runs first, and never replaced; stays null until
		/// then.
		/// </summary>
		public Dictionary<string, object> Output { get; set; }
		#region ISerializedPropertiesVisitor implementation
		public void VisitBasicType (object objectToSerialize, PropertyInfo property, object parameters)
		{
			BFDebug.Assert (property.CanRead, "Property cannot be read");
			BFDebug.AssertNotNull (objectToSerialize);
			BFDebug.AssertNotNull (parameters);

			Dictionary<string, object> theDict = (Dictionary<string, object>)parameters;
			var key = property.Name.RemoveWhiteSpaces().ToLower();
			var value = property.GetValue (objectToSerialize, null);
			// Null values are left out entirely, so hydration later skips the key and leaves the
			// property as the instance already had it.
			if (value != null) {
				theDict [key] = value;
			}
			if(Output == null)
			{
				Output = theDict;
			}
		}
		
		public void VisitAssociation (object objectToSerialize, PropertyInfo property, object parameters)
		{
			BFDebug.Assert (property.CanRead, "Property cannot be read");
			BFDebug.AssertNotNull (objectToSerialize);
			BFDebug.AssertNotNull (parameters);
			
			Dictionary<string, object> theDict = (Dictionary<string, object>)parameters;
			var key = property.Name.RemoveWhiteSpaces().ToLower();
			Dictionary<string, string> associationDict = new Dictionary<string, string> ();
			var value = property.GetValue (objectToSerialize, null);
			if (value != null) {
				// The declared property type's short name is stored, not the runtime type, so
				// GetTypeWithName must be able to find the declared type when loading.
				associationDict ["association class-name"] = property.PropertyType.Name;
				associationDict ["association serialization"] = JsonSerializer.Serialize (value);
				theDict [key] = associationDict;
			}
			if(Output == null)
			{
				Output = theDict;
			}
		}
		
		public void VisitAssociationList (object objectToSerialize, PropertyInfo property, object parameters)
		{
			BFDebug.Assert (property.CanRead, "Property cannot be read");
			BFDebug.AssertNotNull (objectToSerialize);
			BFDebug.AssertNotNull (parameters);
			
			Dictionary<string, object> theDict = (Dictionary<string, object>)parameters;
			var key = property.Name.RemoveWhiteSpaces().ToLower();
			// Only values implementing IList are written; the property is asserted to be a
			// List<T>, and T's short name becomes the class name.
			var value = property.GetValue (objectToSerialize, null) as System.Collections.IList;
			if (value != null) {
				Dictionary<string, object> associationDict = new Dictionary<string, object> ();
				var propertyType = property.PropertyType;
				BFDebug.Assert(propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(List<>), "Property is not Generic List");
				var innerTypes = propertyType.GetGenericArguments();
				var innerType = innerTypes[0];
				associationDict ["association class-name"] = innerType.Name;
				List<string> valuesSerialized = new List<string>();
				foreach(var innerObj in value)
				{
					// Each element becomes its own JSON string through a recursive Serialize, so
					// each element must itself have serialized properties.
					valuesSerialized.Add( JsonSerializer.Serialize(innerObj) );
				}
				associationDict ["association serialization"] = valuesSerialized;
				theDict [key] = associationDict;
			}
			if(Output == null)
			{
				Output = theDict;
			}
		}
		
		public void VisitReference (object objectToSerialize, PropertyInfo property, object parameters)
		{
			BFDebug.Assert (property.CanRead, "Property cannot be read");
			BFDebug.AssertNotNull (objectToSerialize);
			BFDebug.AssertNotNull (parameters);
			
			Dictionary<string, object> theDict = (Dictionary<string, object>)parameters;
			var key = property.Name.RemoveWhiteSpaces().ToLower();
			Dictionary<string, object> associationDict = new Dictionary<string, object> ();
			// Only the definition's Code is saved, so the property type must implement
			// IGameEntityDef and the runtime object must expose a readable Code property.
			BFDebug.Assert(property.PropertyType.GetInterfaces().Contains(typeof(IGameEntityDef)), 
			               "To serialize as Reference, The property must be a IGameEntityDef, property:"+ key);
			var value = property.GetValue (objectToSerialize, null);
			if (value != null) {
				associationDict ["association class-name"] = property.PropertyType.Name;
				var valueType = value.GetType();
				var info = valueType.GetProperty("Code");
				BFDebug.AssertNotNull(info, "The reference association does not respond to Code, it must return a Code");
				BFDebug.Assert(info.CanRead, "The reference association Code cannot be Read");
				// Code is found by reflection on the runtime type of the value; VisitReference on
				// hydration converts it back to an int.
				associationDict["Code"] = info.GetValue(value, null);
				theDict [key] = associationDict;
			}
			if(Output == null)
			{
				Output = theDict;
			}
		}
		#endregion

	}
}
