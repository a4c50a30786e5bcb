// Stand-in for the ACBr EAD signer (ACBrEAD): signs a PAF-ECF file with .NET's RSA. The 1024-bit
// key pair is kept in ACBrEAD.key (RSA XML) in the program folder and is generated there on first
// use. The signature is RSA/PKCS#1 over the MD5 of the file's bytes, appended as the last line
// "EAD" + 256 hex digits.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ACBrFramework.EAD
{
    public class ACBrEAD
    {
        static RSACryptoServiceProvider Chave()
        {
            string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ACBrEAD.key");
            var rsa = new RSACryptoServiceProvider(1024);
            if (File.Exists(arquivo))
                rsa.FromXmlString(File.ReadAllText(arquivo));
            else
                File.WriteAllText(arquivo, rsa.ToXmlString(true));
            return rsa;
        }

        /// <summary>
        /// Acrescenta o registro EAD ao arquivo e o devolve; removerEAD tira antes um EAD já
        /// presente na última linha.
        /// </summary>
        public string AssinarArquivoComEAD(string arquivo, bool removerEAD)
        {
            byte[] dados = File.ReadAllBytes(arquivo);
            string texto = Encoding.GetEncoding("ISO-8859-1").GetString(dados);
            if (removerEAD)
            {
                int p = texto.TrimEnd('\r', '\n').LastIndexOf('\n') + 1;
                if (texto.Substring(p).StartsWith("EAD"))
                    dados = dados.Take(p).ToArray();
            }
            if (dados.Length > 0 && dados[dados.Length - 1] != '\n')
                dados = dados.Concat(Encoding.ASCII.GetBytes("\r\n")).ToArray();

            using (var rsa = Chave())
            {
                string ead = "EAD" + string.Concat(rsa.SignData(dados, "MD5").Select(b => b.ToString("X2")));
                File.WriteAllBytes(arquivo, dados.Concat(Encoding.ASCII.GetBytes(ead + "\r\n")).ToArray());
                return ead;
            }
        }
    }
}
