using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Tunable values that the static data holds as ConstantsDef rows, looked up by name.
    /// </summary>
    public class ImportedConstants : IImportedConstants
    {
        [Inject]
        public IDefinitionsContainer DefinitionsContainer { get; set; }

        public int ValueAt(string key)
        {
            ConstantsDef constant = DefinitionsContainer.AllDefinitions<ConstantsDef>().Find(c => c.Name == key);
            BFDebug.AssertNotNull(constant, "No imported constant named " + key);
            return constant.Value;
        }
    }
}
