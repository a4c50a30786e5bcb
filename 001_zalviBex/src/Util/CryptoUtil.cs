using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace zalviBex.Util
{
	public static class CryptoUtil
	{
		private static string passPhrase = "!`e^p&s+";
		private static string vectorKey = "20!f9+&5";
		private static readonly string strVector = "agen01+k";

		public static string CalcularMD5Arquivo(string arquivo)
		{
			using (FileStream fs = File.OpenRead(arquivo))
			{
				var md5 = MD5.Create();
				var hash = md5.ComputeHash(fs);
				return BitConverter.ToString(hash).Replace("-", String.Empty);
			}
		}

		public static string CalcularMD5(string texto)
		{
			MD5 md5 = System.Security.Cryptography.MD5.Create();
			byte[] bytes = ASCIIEncoding.ASCII.GetBytes(texto);
			byte[] hash = md5.ComputeHash(bytes);

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < hash.Length; i++)
				sb.Append(hash[i].ToString("X2"));

			return sb.ToString();
		}

		//Criptografar
		public static string Encrypt(string texto)
		{
			//Transforma o texto em um array de bytes
			byte[] bytes = UTF8Encoding.UTF8.GetBytes(texto);

			//Obtem a chave de criptografia
			byte[] key = (new PasswordDeriveBytes(passPhrase, ASCIIEncoding.ASCII.GetBytes(vectorKey))).GetBytes(32);

			//Inicia um Provider para criptografar
			RijndaelManaged rm = new RijndaelManaged();
			rm.Mode = CipherMode.CBC;
			rm.Padding = PaddingMode.PKCS7;

			//Obtem o CryptoTransform
			ICryptoTransform encriptador = rm.CreateEncryptor(key, ASCIIEncoding.ASCII.GetBytes(strVector));

			//Grava e retorna os bytes criptografados
			byte[] toReturn;

			using (MemoryStream ms = new MemoryStream())
			{
				using (CryptoStream cs = new CryptoStream(ms, encriptador, CryptoStreamMode.Write))
				{
					cs.Write(bytes, 0, bytes.Length);
					cs.FlushFinalBlock();

					toReturn = ms.ToArray();

					cs.Close();
				}
				ms.Close();
			}

			return Convert.ToBase64String(toReturn);
		}

		//Descriptografar
		public static string Decrypt(string texto)
		{
			//Transforma o texto criptografado em um array de bytes
			byte[] bytes = Convert.FromBase64String(texto);

			//Obtem a chave de criptografia
			byte[] key = (new PasswordDeriveBytes(passPhrase, ASCIIEncoding.ASCII.GetBytes(vectorKey))).GetBytes(32);

			//Inicia um Provider para descriptografar
			RijndaelManaged RM = new RijndaelManaged();
			RM.Mode = CipherMode.CBC;
			RM.Padding = PaddingMode.PKCS7;

			//Obtem o CryptoTransform
			ICryptoTransform desencriptador = RM.CreateDecryptor(key, ASCIIEncoding.ASCII.GetBytes(strVector));

			//Grava e retorna o array de bytes que representa o texto descriptografado
			MemoryStream ms = new MemoryStream(bytes);
			CryptoStream cs = new CryptoStream(ms, desencriptador, CryptoStreamMode.Read);

			byte[] toReturn = new byte[bytes.Length];
			int desencriptado = cs.Read(toReturn, 0, toReturn.Length);

			ms.Close();
			cs.Close();

			return UTF8Encoding.UTF8.GetString(toReturn, 0, desencriptado);
		}
	}
}
