/*
 * Holds the ICMS tax fields of one NF-e item as COM-visible auto-properties. Because of
 * ClassInterfaceType.None, COM clients reach the members only through the INFeICMS interface, not
 * through a generated class interface. Nothing here computes or checks values; for example, vICMS
 * is not derived from vBC and pICMS, so callers must set matching figures themselves.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeICMS : Interfaces.INFeICMS 
    {

        #region INFeICMS Members

        /// <summary>
        /// Kept as a string, so codes with leading zeros such as "00" keep them, while orig and the
        /// modBC fields are plain ints.
        /// </summary>
        public string CST
        {
            get;
            set;
        }

        public int orig
        {
            get;
            set;
        }

        public int modBC
        {
            get;
            set;
        }

        /// <summary>
        /// Amounts and rates are doubles and no rounding is applied here. A value such as 0.1 is
        /// stored as its nearest binary approximation, and the exact text written out depends on
        /// how the consumer formats it.
        /// </summary>
        public double vBC
        {
            get;
            set;
        }

        public double pICMS
        {
            get;
            set;
        }

        public double vICMS
        {
            get;
            set;
        }

        public int modBCST
        {
            get;
            set;
        }

        public double pMVAST
        {
            get;
            set;
        }

        public double pRedBCST
        {
            get;
            set;
        }

        public double pICMSST
        {
            get;
            set;
        }

        public double vICMSST
        {
            get;
            set;
        }

        public double pRedBC
        {
            get;
            set;
        }

        public string UFST
        {
            get;
            set;
        }

        public int motDesICMS
        {
            get;
            set;
        }

        public double vBCST
        {
            get;
            set;
        }

        public double vBCSTRet
        {
            get;
            set;
        }

        public double vICMSSTRet
        {
            get;
            set;
        }

        public double pBCOp
        {
            get;
            set;
        }

        public double pCredSN
        {
            get;
            set;
        }

        public double vCredICMSSN
        {
            get;
            set;
        }

        public double vICMSDeson
        {
            get;
            set;
        }

        public double iCMSOp
        {
            get;
            set;
        }

        public double pDif
        {
            get;
            set;
        }

        public double vICMSDif
        {
            get;
            set;
        }

        public double vBCSTDest
        {
            get;
            set;
        }

        public double vICMSSTDest
        {
            get;
            set;
        }

        #endregion
    }
}
