/*
 * Holds the transport section of an NF-e: the freight mode plus carrier, retained-tax, vehicle,
 * trailer and volume data. The constructor fills every member, so none starts null. Arrays have a
 * fixed length, so adding a trailer or volume means assigning a new array.
 */
using System.Runtime.InteropServices;
using SuperNF.Classes.NFe;
using SuperNF.Interfaces.NFe;

namespace SuperNF.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeTransp : Interfaces.INFeTransp
    {
        #region INFeTransp Members

        public int modFrete
        {
            get;
            set;
        }

        public INFeTransporta Transporta
        {
            get;
            set;
        }

        public INFeRetTransp retTransp
        {
            get;
            set;
        }

        public INFeVeiculo veicTransp
        {
            get;
            set;
        }

        public INFeVeiculo[] reboque
        {
            get;
            set;
        }

        public INFeVolume[] vol
        {
            get;
            set;
        }

        #endregion

        #region INFeTransp Members

        public NFeTransp()
        {
            Transporta = new NFeTransporta();
            retTransp = new NFeRetTransp();
            veicTransp = new NFeVeiculo();
            // Empty arrays instead of null let callers loop over vol and reboque without a null
            // check.
            vol = new NFeVolume[0];
            reboque = new NFeVeiculo[0];
        }
        #endregion
    }
}
