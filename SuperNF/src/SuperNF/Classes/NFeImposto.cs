/*
 * Groups the tax sections of one NF-e item. The constructor creates an empty instance of each, so
 * callers can set fields such as ICMS.vBC at once without first assigning the sub-objects.
 * ICMSUFDest is typed with an interface from a different interop namespace than the other
 * sections.
 */
using System.Runtime.InteropServices;
using SuperNF.Classes.NFe;
using Cybevia.NFe.Interop.Classes.NFe;

namespace SuperNF.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeImposto : Interfaces.INFeImposto
    {
        #region INFeImposto Members

        public Interfaces.INFeICMS ICMS
        {
            get;
            set;
        }

        public Interfaces.INFePIS PIS
        {
            get;
            set;
        }

        public Interfaces.INFePISST PISST
        {
            get;
            set;
        }

        public Interfaces.INFeCOFINS COFINS
        {
            get;
            set;
        }

        public Interfaces.INFeCOFINSST COFINSST
        {
            get;
            set;
        }

        public Interfaces.INFeIPI IPI
        {
            get;
            set;
        }

        public Cybevia.NFe.Interop.Interfaces.NFe.INFeICMSUFDest ICMSUFDest
        {
            get;
            set;
        }

        #endregion

        #region INFeImposto Members

        /// <summary>
        /// Every section starts non-null, but each setter still accepts null, so code that reads
        /// the sections cannot rely on them staying set.
        /// </summary>
        public NFeImposto()
        {
            ICMS = new NFeICMS();
            PIS = new NFePIS();
            PISST = new NFePISST();
            COFINS = new NFeCOFINS();
            COFINSST = new NFeCOFINSST();
            IPI = new NFeIPI();
            ICMSUFDest = new NFeICMSUFDest(); 
        }
        #endregion
    }
}
