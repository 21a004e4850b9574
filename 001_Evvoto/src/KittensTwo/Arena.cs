/*
 * Declares Arena, an empty class implementing IArena with no members of its own.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class Arena : IArena
    {
    }
}
