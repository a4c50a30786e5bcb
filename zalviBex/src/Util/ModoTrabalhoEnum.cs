/*
 * Working mode: Local (0, the default) or Servidor (1).
 */
using System.ComponentModel;
namespace zalviBex.Util
{
    public enum ModoTrabalhoEnum
    {
        [Description("Local")]
        Local,
        [Description("Servidor")]
        Servidor
    }
}
