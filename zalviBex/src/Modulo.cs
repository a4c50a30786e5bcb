using kEscritorio.Util;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Opções do programa (seção OPCOESCAIXA de OpcoesCaixa.Config) lidas como padrão das
    /// configurações.
    /// </summary>
    public static class Modulo
    {
        /// <summary>
        /// Valor da opção, ou null quando ela não está no arquivo (Convert.ToInt32 dá 0).
        /// </summary>
        public static object BuscarSoft(string opcao)
        {
            string valor = new ArquivoINI(UtilitarioAux.CaminhoAplicacao().combinarCom("OpcoesCaixa.Config")).Sessoes["OPCOESCAIXA"].IniValor(opcao, null);
            return string.IsNullOrEmpty(valor) ? null : valor;
        }
    }
}
