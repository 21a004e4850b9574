/*
 * A visitor over an object's serialized properties. It has one callback each for basic-typed
 * properties, single associations, association lists and references, and each callback receives
 * the target, the property and the parameters.
 */
using System.Reflection;

namespace Evvoto.Framework
{
    public interface ISerializedPropertiesVisitor
    {
        void VisitBasicType(object target, PropertyInfo property, object parameters);
        void VisitAssociation(object target, PropertyInfo property, object parameters);
        void VisitAssociationList(object target, PropertyInfo property, object parameters);
        void VisitReference(object target, PropertyInfo property, object parameters);
    }
}
