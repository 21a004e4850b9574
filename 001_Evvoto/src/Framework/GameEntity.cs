/*
 * Entity base holding a definition and a GUID that only Initialize sets; Code reads through to
 * Definition, so Definition must be assigned first.
 */
namespace Evvoto.Framework
{
    public class GameEntity<T> : IGameEntity<T> where T : IGameEntityDef
    {
        public GameEntity()
        {
        }

        #region IGameEntity implementation

        [SerializedReference]
        public T Definition { get; set; }

        [SerializedBasicType]
        public string GUID { get; private set; }

        public int Code
        {
            get
            {
                return Definition.Code;
            }
        }

        public virtual void Initialize(string uniqueId)
        {
            BFDebug.AssertNotNull(uniqueId);
            GUID = uniqueId;
        }

        #endregion
    }
}
