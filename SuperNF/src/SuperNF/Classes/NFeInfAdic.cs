/*
 * Holds an NF-e's additional-information block: text for the tax authority, complementary text and
 * two arrays of observation entries. No constructor sets the arrays, so they start null and
 * readers must check them before iterating.
 */
namespace SuperNF.Classes
{
    public class NFeInfAdic : Interfaces.NFe.INFeInfAdic
    {
        #region INFeInfAdic Members

        public string infAdFisco
        {
            get;
            set;
        }

        public string infCpl
        {
            get;
            set;
        }

        public Interfaces.NFe.INFeObs[] obsCont
        {
            get;
            set;
        }

        public Interfaces.NFe.INFeObs[] obsFisco
        {
            get;
            set;
        }

        #endregion

        #region INFeInfAdic Members


        public void AddObsCont(Interfaces.NFe.INFeObs obsCont)
        {
            
        }


        #endregion

        #region INFeInfAdic Members


        public void AddObsFisco(Interfaces.NFe.INFeObs obsFisco)
        {
            
        }

        #endregion
    }
}
