/*
 * Plain holder for a final consumer's CPF, name and address, with no base class or virtual
 * members, unlike the other models here.
 */
using System;

namespace zalviBex.Modelos
{
    public class DadosConsumidorFinal
    {
        public String CPF { get; set; }

        public String Nome { get; set; }

        public String Endereco { get; set; }

        public String Numero { get; set; }

        public String Bairro { get; set; }

        public String UF { get; set; }

        public Cidade Cidade { get; set; }
    }
}
