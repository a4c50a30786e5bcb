using System;
using System.Runtime.InteropServices;
using SuperNF.Interfaces.NFe;

namespace SuperNF.Classes
{
    /// <summary>
    /// Billing data for COM clients. Dup is never null: the constructor and the setter both replace
    /// null with an empty array.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NFeCobr : Interfaces.NFe.INFeCobr
    {
        private INFeDup[] listaDup;
        private INFeFat[] listaFat;
                 
        public INFeFat Fat
        {
            get;
            set;
        }

        public INFeDup[] Dup
        {
            get
            {
                return listaDup;
            }
            set
            {
                // A null value becomes an empty array, so AddDup can always read Length.
                listaDup = value ?? new INFeDup[0];
            }
        }

        public void AddDup(INFeDup dup)
        {
            // Grows the array by one element on each call, so adding n items costs O(n²) copies in
            // total.
            Array.Resize(ref listaDup, listaDup.Length + 1);
            
            listaDup[listaDup.Length - 1] = dup;
        }

        /// <summary>
        /// listaFat has no setter; it starts empty in the constructor and only grows here. The NF-e
        /// carries one invoice, so the one added last becomes Fat, the one that is sent.
        /// </summary>
        public void AddFat(INFeFat fat)
        {
            Array.Resize(ref listaFat, listaFat.Length + 1);

            listaFat[listaFat.Length - 1] = fat;        
            Fat = fat;
        }

        public NFeCobr()
        {
            Fat = new NFeFat();
            // The array is created as NFeDup[], so AddDup can only store NFeDup instances; any
            // other INFeDup throws ArrayTypeMismatchException.
            listaDup = new NFeDup[0];
            listaFat = new INFeFat[0];
        }
    }
}
