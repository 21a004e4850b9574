/*
 * Adds no members to StrangeIoC's strange.framework.api.IInstanceProvider; it serves only as a
 * distinct type.
 */
namespace Evvoto.Framework
{
    public interface ICrossContextInstanceProvider : strange.framework.api.IInstanceProvider
    {
    }
}
