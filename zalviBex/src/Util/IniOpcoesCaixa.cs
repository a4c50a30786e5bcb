namespace zalviBex.Util
{
    /// <summary>
    /// Códigos da opção DEV-MODE de OpcoesCaixa.Config, guardados em AppInfo.TipoDevMode. Só o
    /// modo de desenvolvimento fica acima de DevModeRelease e liga AppInfo.DevMode.
    /// </summary>
    public static class IniOpcoesCaixa
    {
        public const int DevModeInvalido = 0;
        public const int DevModeRelease = 1;
        public const int DevModeDevelopment = 2;
    }
}
