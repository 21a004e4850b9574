/*
 * A class whose properties carry no Serialized* attribute, one public and one private string, the
 * private one set to a fixed value in the constructor.
 */
namespace Evvoto.Framework
{
	/// <summary>
	/// Test object with no serializable attributes in properties!
	/// </summary>
	public class TestObjectWithNoSerializableAttributes
	{
		public TestObjectWithNoSerializableAttributes()
		{
			PrivateString = "anything private";
		}
		public string PublicString {get;set;}
		private string PrivateString {get;set;}

	}
}
