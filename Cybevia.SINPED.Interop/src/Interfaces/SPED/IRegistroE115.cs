/*
 * Declares an internal class with only an empty public constructor and no members.
 */
namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    internal class IRegistroE115
    {
        public IRegistroE115()
        {
        }
    }
}
