/*
 * Address fields xLgr through fone, all strings except the integer codes cMun and cPais.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    /// <summary>
    /// Has no Guid attribute, so unlike the other interfaces its interface id is not fixed in
    /// source.
    /// </summary>
    public interface INFeDestEnd
    {
        [DispId(1)]
        string xLgr { get; set; }

        [DispId(2)]
        string nro { get; set; }

        [DispId(3)]
        string xCpl { get; set; }

        [DispId(4)]
        string xBairro { get; set; }

        [DispId(5)]
        int cMun { get; set; }

        [DispId(6)]
        string xMun { get; set; }

        [DispId(7)]
        string UF { get; set; }

        [DispId(8)]
        string CEP { get; set; }

        [DispId(9)]
        int cPais { get; set; }

        [DispId(10)]
        string xPais { get; set; }

        [DispId(11)]
        string fone { get; set; }
    }
}
