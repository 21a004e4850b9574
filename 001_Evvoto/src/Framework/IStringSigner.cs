/*
 * Signs a serialized string and recovers the original string from a signed one.
 */
namespace Evvoto.Framework
{
    public interface IStringSigner
    {
        string SignString(string serializedProgress);
        string ExtractOriginalFromSignedString(string signedJsonRepresentation);
    }
}
