/*
 * Reports whether an internet connection is currently available.
 */
namespace Evvoto.Framework
{
    public interface INetwork
    {
        bool IsInternetAvailable { get; }
    }
}
