using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Equipamento ECF (registro C400). Suas reduções Z (C405) são gravadas logo após ele.
    /// </summary>
    public class RegistroC400 : IRegistroC400
    {
        #region IRegistroC400 Members

        /// <summary>
        /// Reduções Z deste equipamento; BlocoC.NovoRegistroC405 acrescenta à lista do último C400.
        /// </summary>
        public IList<IRegistroC405> RegistrosC405 { get; private set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1 (2B, 2D ou 2E)
        /// </summary>
        public string COD_MOD { get; set; }

        /// <summary>
        /// Modelo do equipamento
        /// </summary>
        public string ECF_MOD { get; set; }

        /// <summary>
        /// Número de série de fabricação do ECF
        /// </summary>
        public string ECF_FAB { get; set; }

        /// <summary>
        /// Número do caixa atribuído ao ECF
        /// </summary>
        public string ECF_CX { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// A lista é criada aqui e nunca é nula.
        /// </summary>
        public RegistroC400()
        {
            RegistrosC405 = new List<IRegistroC405>();
        }

        #endregion
    }
}
