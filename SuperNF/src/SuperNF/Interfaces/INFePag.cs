/*
 * One payment entry, holding a type code and an amount.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("A12F49A5-242A-450C-B1D7-CD6616985937")]
    public interface INFePag
    {
        [DispId(1)]
        int tPag { get; set; }

        [DispId(2)]
        double vPag { get; set; }
    }
}
