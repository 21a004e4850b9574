/*
 * Base for definitions, identified and ordered by Code; Order is the position relative to a
 * subclass-provided CodeBase, so Code 1003 with CodeBase 1000 gives Order 3.
 */
using System;
using strange.framework.api;

namespace Evvoto.Framework
{
    public class GameEntityDef : IComparable, IGameEntityDef
    {
        public GameEntityDef()
        {
        }

        [SerializedBasicType]
        public int Code { get; private set; }
        public IInstanceProvider InstanceProvider { get; set; }

        public string Description 
        {
            get
            {
                // The localization key is the runtime class name plus "_Description", so each
                // subclass gets its own key.
                return Language.Get(GetType().Name + "_Description");
            }
        } 

        public int CompareTo(object other)
        {
            var otherDef = other as GameEntityDef;
            if (otherDef == null)
            {
                // A null or non-GameEntityDef argument compares as smaller, so it sorts first.
                return 1;
            }
            return (this.Code < otherDef.Code) ? -1 : (this.Code == otherDef.Code ? 0 : 1);
        }

        public virtual int CodeBase 
        { 
            get 
            {
                BFDebug.Assert(false, "Implement in subclasses");
                return 0;
            }
        }

        public virtual int Order 
        { 
            get
            {
                return (Code - CodeBase);
            }
        }

        protected IDefinitionsContainer DefinitionsContainer 
        {
            get
            {
                // Resolved from InstanceProvider on every access, so InstanceProvider must be set
                // beforehand.
                return InstanceProvider.GetInstance<IDefinitionsContainer>();
            }
        }

    }
}
