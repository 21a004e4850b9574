/*
 * Declares a lookup of integer constants by string key.
 */
namespace Evvoto.KittensTwo {

    public interface IImportedConstants {

        int ValueAt(string key);
    }
}
