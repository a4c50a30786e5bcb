using System;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Obligation to pay, written after its parent E110. Its date goes out as ToShortDateString, so
    /// the output follows the thread culture.
    /// </summary>
    public class RegistroE116 : IRegistroE116
    {
        #region IRegistroE116 Members

        /// <summary>
        /// Código do Receita (Tabela 5.4)
        /// </summary>
        public String COD_OR { get; set; }

        /// <summary>
        /// Valor do total do ICMS a recolher na obrigação (campo E110/VL_ICMS_RECOLHER) 
        /// ou total dos ajustes a débito (campo E110/VL_TOT_AJ_DEBITOS)
        /// </summary>
        public Decimal VL_OR { get; set; }

        /// <summary>
        /// Data de vencimento e ICMS - 2800 - considerar a data base ou que, alterada pela postergação concedida para a fonte geradora da carga tributária.
        /// Data de vencimento e ICMS - 2175 - considerar a data base SEFAZ que, alterada pela postergação concedida em apuração de caráter nacional (Lei 6979/2014)
        /// </summary>
        public DateTime DT_VCTO { get; set; }

        /// <summary>
        /// Código de Receita referente ao tipo de obrigação, conforme noat norma legal estadual.
        /// </summary>
        public String COD_REC { get; set; }

        /// <summary>
        /// Número do processo ou auto de infração ao qual a obrigação está vinculada, se houver.
        /// </summary>
        public String NUM_PROC { get; set; }

        /// <summary>
        /// Indicador da origem do processo
        /// </summary>
        public OrigemProcessoEnum IND_PROC { get; set; }

        /// <summary>
        /// Descrição resumida do processo que embasou o lançamento.
        /// </summary>
        public String PROC { get; set; }

        /// <summary>
        /// Descrição complementar das razões que levaram ao preenchimento do registro
        /// </summary>
        public String TXT_COMPL { get; set; }

        /// <summary>
        /// Mês de referência
        /// </summary>
        public String MES_REF { get; set; }
 
        #endregion
    }
}
