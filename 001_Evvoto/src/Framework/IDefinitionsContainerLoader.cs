/*
 * Fills an IDefinitionsContainer from one JSON string that holds several definition specs.
 */
namespace Evvoto.Framework
{
    public interface IDefinitionsContainerLoader
    {
        void LoadDefinitionsFromMultipleDefSpecs(string json, IDefinitionsContainer container);
    }
}
