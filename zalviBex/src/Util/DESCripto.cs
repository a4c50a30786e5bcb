using System;
using System.Security.Cryptography;
using System.Text;

namespace zalviBex.Cripto
{
    public static class DESCripto
    {
        /// <summary>
        /// Cifra a data e hora (yyyyMMddHHmmss) com DES, chave e vetor tirados dos 8 primeiros
        /// bytes do MD5 da chave informada, e devolve os bytes em hexadecimal.
        /// </summary>
        public static string Cripto(ref DateTime data, string chave)
        {
            byte[] md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(chave));
            byte[] chaveDes = new byte[8];
            Array.Copy(md5, chaveDes, 8);

            using (var des = DES.Create())
            using (var cifrador = des.CreateEncryptor(chaveDes, chaveDes))
            {
                byte[] texto = Encoding.ASCII.GetBytes(data.ToString("yyyyMMddHHmmss"));
                return BitConverter.ToString(cifrador.TransformFinalBlock(texto, 0, texto.Length)).Replace("-", "");
            }
        }
    }
}
