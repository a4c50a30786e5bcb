using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace zalviBex.Util
{
	public static class CryptoUtil
	{
		//A chave vem da opção ChaveCriptografia de OpcoesCaixa.Config; o sal e o vetor são sorteados a cada texto
		private static string passPhrase { get { return Modulo.BuscarSoft("ChaveCriptografia") as string; } }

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

			//Sorteia o sal e o vetor, gravados à frente dos bytes criptografados
			byte[] sal = new byte[8], vetor = new byte[16];
			RandomNumberGenerator rng = RandomNumberGenerator.Create();
			rng.GetBytes(sal);
			rng.GetBytes(vetor);

			//Obtem a chave de criptografia
			byte[] key = (new PasswordDeriveBytes(passPhrase, sal)).GetBytes(32);

			//Inicia um Provider para criptografar
			RijndaelManaged rm = new RijndaelManaged();
			rm.Mode = CipherMode.CBC;
			rm.Padding = PaddingMode.PKCS7;

			//Obtem o CryptoTransform
			ICryptoTransform encriptador = rm.CreateEncryptor(key, vetor);

			//Grava e retorna os bytes criptografados
			byte[] toReturn;

			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(sal, 0, sal.Length);
				ms.Write(vetor, 0, vetor.Length);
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

			//Lê o sal e o vetor gravados à frente dos bytes criptografados
			byte[] sal = new byte[8], vetor = new byte[16];
			Array.Copy(bytes, 0, sal, 0, sal.Length);
			Array.Copy(bytes, sal.Length, vetor, 0, vetor.Length);

			//Obtem a chave de criptografia
			byte[] key = (new PasswordDeriveBytes(passPhrase, sal)).GetBytes(32);

			//Inicia um Provider para descriptografar
			RijndaelManaged RM = new RijndaelManaged();
			RM.Mode = CipherMode.CBC;
			RM.Padding = PaddingMode.PKCS7;

			//Obtem o CryptoTransform
			ICryptoTransform desencriptador = RM.CreateDecryptor(key, vetor);

			//Grava e retorna o array de bytes que representa o texto descriptografado
			MemoryStream ms = new MemoryStream(bytes, sal.Length + vetor.Length, bytes.Length - sal.Length - vetor.Length);
			CryptoStream cs = new CryptoStream(ms, desencriptador, CryptoStreamMode.Read);

			byte[] toReturn = new byte[bytes.Length];
			int desencriptado = cs.Read(toReturn, 0, toReturn.Length);

			ms.Close();
			cs.Close();

			return UTF8Encoding.UTF8.GetString(toReturn, 0, desencriptado);
		}
	}
}
