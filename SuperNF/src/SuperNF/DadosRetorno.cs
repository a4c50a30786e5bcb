/*
 * Parses a pipe-delimited reply into six string fields, in this order: status, message, receipt,
 * receipt date-time, access key and complementary message.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;

namespace SuperNF
{
    public class DadosRetorno
    {
        public string Status { get; set; }
        public string Mensagem { get; set; }
        public string Recibo { get; set; }
        public string ReciboDataHora { get; set; }
        public string ChaveAcesso { get; set; }
        public string MsgComplementar { get; set; }

        public DadosRetorno()
        { 
        
        }

        public static DadosRetorno ParseRetorno(string retorno)
        {
            DadosRetorno res = new DadosRetorno();

            // Example: "0|OK|R1|T|K|X" fills all six fields in order. Parts after the sixth are
            // ignored, and a '|' inside the message shifts every later field.
            string[] parser = retorno.Split(new char[]{'|'});

            // Fewer than six parts returns null rather than a partial result; for example, "0|OK"
            // splits into two parts and yields null.
            if (parser.Length < 6)
                return null;

            res.Status = parser[0];
            res.Mensagem = parser[1];
            res.Recibo = parser[2];
            res.ReciboDataHora = parser[3];
            res.ChaveAcesso = parser[4];
            res.MsgComplementar = parser[5];

            return res;

        }
    }
}
