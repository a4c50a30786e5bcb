using System.Runtime.InteropServices;
using System.Text;

namespace zalviBex.Util
{
    public class ArquivoINI
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, 
                                                          StringBuilder RetVal, int Size, string filePath);

        public ArquivoINI(string arquivo)
        {
            this.path = arquivo;
        }

        public void Gravar(string Secao, string Chave, string Valor)
        {
            long erro = WritePrivateProfileString(Secao, Chave, Valor, this.path);
        }

        public string Ler(string Secao, string Chave)
        {
            System.Text.StringBuilder retorno = new System.Text.StringBuilder(255);
            int erro = GetPrivateProfileString(Secao, Chave, "", retorno, 255, this.path);

            return retorno.ToString();
        }
    }
}
