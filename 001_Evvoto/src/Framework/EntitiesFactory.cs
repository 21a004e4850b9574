/*
 * Builds game entities by taking a fresh instance and its GUID from the instance provider,
 * attaching the definition, then initializing the instance with that GUID. The code-based overload
 * first resolves the definition from the definitions container.
 */
namespace Evvoto.Framework
{
    public class EntitiesFactory : IEntitiesFactory
    {
        public EntitiesFactory(IGUIDInstanceProvider provider, IDefinitionsContainer repository)
        {
            InstanceProvider = provider;
            DefinitionsRepository = repository;
        }

        IGUIDInstanceProvider InstanceProvider { get; set; }
        IDefinitionsContainer DefinitionsRepository { get; set; }

        #region IBFInstanceFactory implementation
        public T CreateEntity<T, D>(D def)
                where T : IGameEntity<D>
                where D : IGameEntityDef
        {
            BFDebug.AssertNotNull(def);

            var instanceKeyValue = InstanceProvider.GetInstanceWithGUID<T>();
            var instance = instanceKeyValue.Value;

            BFDebug.AssertNotNull(instanceKeyValue);

            // Definition is set before Initialize, so an overriding Initialize can already read
            // Definition and Code.
            instance.Definition = def;
            instance.Initialize(instanceKeyValue.Key);

            return instance;
        }

        public T CreateEntity<T, D>(int definitionCode) where T : IGameEntity<D> where D : IGameEntityDef
        {
            // Every entity created from the same code shares the one stored definition object.
            D theDef = DefinitionsRepository.DefinitionWithCode<D>(definitionCode);
            return CreateEntity<T, D>(theDef);
        }
        #endregion
    }
}
