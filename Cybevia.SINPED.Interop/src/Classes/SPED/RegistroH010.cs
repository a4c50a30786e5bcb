using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Item do inventário (registro H010). Suas linhas H020 são gravadas logo após ele.
    /// </summary>
    public class RegistroH010 : IRegistroH010
    {
        #region IRegistroH010 Members

        /// <summary>
        /// Informação complementar do inventário (H020); BlocoH.NovoRegistroH020 acrescenta à lista do último H010.
        /// </summary>
        public IList<IRegistroH020> RegistrosH020 { get; private set; }

        /// <summary>
        /// Código do item (campo 02 do registro 0200)
        /// </summary>
        public string COD_ITEM { get; set; }

        /// <summary>
        /// Unidade do item
        /// </summary>
        public string UNID { get; set; }

        /// <summary>
        /// Quantidade do item
        /// </summary>
        public decimal QTD { get; set; }

        /// <summary>
        /// Valor unitário do item
        /// </summary>
        public decimal VL_UNIT { get; set; }

        /// <summary>
        /// Valor do item
        /// </summary>
        public decimal VL_ITEM { get; set; }

        /// <summary>
        /// Indicador de propriedade/posse do item
        /// </summary>
        public IndPropEnum IND_PROP { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do registro 0150), quando em poder de terceiros
        /// </summary>
        public string COD_PART { get; set; }

        /// <summary>
        /// Descrição complementar
        /// </summary>
        public string TXT_COMPL { get; set; }

        /// <summary>
        /// Código da conta analítica contábil
        /// </summary>
        public string COD_CTA { get; set; }

        /// <summary>
        /// Valor do item para efeitos do Imposto de Renda
        /// </summary>
        public decimal VL_ITEM_IR { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// A lista é criada aqui e nunca é nula.
        /// </summary>
        public RegistroH010()
        {
            RegistrosH020 = new List<IRegistroH020>();
        }

        #endregion
    }
}
