using ACBrFramework.ECF;

namespace zalviBex
{
    /// <summary>
    /// Libera e retoma a impressora fiscal que o caixa mantém aberta (EmissorECF), para que um
    /// teste de comunicação direto (frmParametros) possa usar a mesma porta.
    /// </summary>
    public static class AcbrSocketHelper
    {
        private static ACBrECF liberado;

        public static void SocketStop(string motivo)
        {
            EmissorECF emissor = frmCaixa.Instancia == null ? null : frmCaixa.Instancia.Emissor as EmissorECF;
            if (emissor != null && emissor.ECF != null && emissor.ECF.Ativo)
            {
                AppInfo.Log.Info("Impressora fiscal liberada: " + motivo);
                emissor.ECF.Desativar();
                liberado = emissor.ECF;
            }
        }

        public static void SocketInit()
        {
            if (liberado != null)
            {
                liberado.Ativar();
                liberado = null;
                AppInfo.Log.Info("Impressora fiscal retomada.");
            }
        }
    }

    public static class ACBrHelper
    {
        /// <summary>
        /// Uma impressora fiscal nova, ainda desativada, para o chamador configurar.
        /// </summary>
        public static ACBrECF CriarECF()
        {
            return new ACBrECF();
        }
    }
}
