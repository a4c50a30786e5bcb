using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using Cybevia.SINPED.Interop.Interfaces.SINTEGRA;

namespace Cybevia.SINPED.Interop.Classes.SINTEGRA
{
    /// <summary>
    /// Holds every record for one generation run. GerarArquivo sends them to SINPED in a fixed
    /// order: 10, 11, 50, 54, 60M, 60D, 60A, 60R, 75. After that it calls SIN_Gerar, which writes
    /// SINTEGRA.txt in the folder of the executing assembly. Dates go out through
    /// ToShortDateString, so their text follows the current thread culture. An empty list sends no
    /// calls for that record type. Registro10 and Registro11 are always sent.
    /// </summary>
    public class Sintegra : ISintegra
    {
        /// <summary>
        /// Define os campos do Registro10 do SINTEGRA
        /// </summary>
        public IRegistro10 Registro10 {get;}

        /// <summary>
        /// Define os campos do Registro11 do SINTEGRA
        /// </summary>
        public IRegistro11 Registro11 {get;}

        /// <summary>
        /// Define os campos do Registro50 do SINTEGRA
        /// </summary>
        public IList<IRegistro50> Registros50 {get;}

        /// <summary>
        /// Define os campos do Registro54 do SINTEGRA
        /// </summary>
        public IList<IRegistro54> Registros54 {get;}

        /// <summary>
        /// Define os campos do Registro60A do SINTEGRA
        /// </summary>
        public IList<IRegistro60A> Registros60A {get;}

        /// <summary>
        /// Define os campos do Registro60D do SINTEGRA
        /// </summary>
        public IList<IRegistro60D> Registros60D {get;}

        /// <summary>
        /// Define os campos do Registro60M do SINTEGRA
        /// </summary>
        public IList<IRegistro60M> Registros60M {get;}

        /// <summary>
        /// Define os campos do Registro60R do SINTEGRA
        /// </summary>
        public IList<IRegistro60R> Registros60R {get;}

        /// <summary>
        /// Define os campos do Registro75 do SINTEGRA
        /// </summary>
        public IList<IRegistro75> Registros75 {get;}

        /// <summary>
        /// Construtor da classe Sintegra
        /// </summary>
        public Sintegra()
        {
            // Registro10 and Registro11 have getters only, so these instances stay for the life of
            // the object. Callers fill in their fields rather than replacing them.
            this.Registro10 = new Registro10();
            this.Registro11 = new Registro11();
            // GerarArquivo walks every list with foreach typed to the concrete class (Registro50,
            // Registro54 and so on), not the interface. Any other implementation of IRegistro50
            // added here throws InvalidCastException while the file is being generated. The same
            // rule applies to each list below.
            this.Registros50 = new List<Interfaces.SINTEGRA.IRegistro50>();
            // The lists are created empty here and never replaced, so callers add items to them
            // directly.
            this.Registros54 = new List<Interfaces.SINTEGRA.IRegistro54>();
            this.Registros60A = new List<Interfaces.SINTEGRA.IRegistro60A>();
            this.Registros60D = new List<Interfaces.SINTEGRA.IRegistro60D>();
            this.Registros60M = new List<Interfaces.SINTEGRA.IRegistro60M>();
            this.Registros60R = new List<Interfaces.SINTEGRA.IRegistro60R>();
            this.Registros75 = new List<Interfaces.SINTEGRA.IRegistro75>();
        }

        /// <summary>
        /// Gera o arquivo do SINTEGRA
        /// </summary>
        public void GerarArquivo()
        {
            //Inicializa a geração do arquivo
            SINPED.Inicializar("");

            //Gera os Dados
            string retorno = "";

            //SIN_Registro10
            retorno = GetRetorno(SINPED.SIN_Registro10(this.Registro10.CNPJ, this.Registro10.Inscricao, this.Registro10.Cidade,
                this.Registro10.CodigoConvenio, this.Registro10.RazaoSocial,
                this.Registro10.Estado, this.Registro10.NaturezaInformacoes,
                this.Registro10.Telefone, this.Registro10.DataInicial, this.Registro10.DataFinal,
                this.Registro10.FinalidadeArquivo));

            //SIN_Registro11
            retorno = GetRetorno(SINPED.SIN_Registro11(this.Registro11.Bairro, this.Registro11.Cep, this.Registro11.Endereco,
                this.Registro11.Complemento, this.Registro11.Numero, this.Registro11.Responsavel,
                this.Registro11.Telefone));

            //SIN_Registro50
            foreach (Registro50 registro50 in Registros50)
                retorno = GetRetorno(SINPED.SIN_Registro50(registro50.CPFCNPJ, registro50.Inscricao, registro50.DataDocumento.ToShortDateString(), 
                    registro50.UF, registro50.Modelo, registro50.Serie, registro50.Numero, registro50.Cfop, registro50.EmissorDocumento,
                    registro50.Situacao, registro50.ValorContabil, registro50.BasedeCalculo, registro50.Icms,
                    registro50.Isentas, registro50.Outras, registro50.Aliquota));

            //SIN_Registro54
            foreach (Registro54 registro54 in Registros54)
                retorno = GetRetorno(SINPED.SIN_Registro54(registro54.CPFCNPJ, registro54.Modelo, registro54.Serie, registro54.Numero,
                    registro54.Cfop, registro54.CST, registro54.NumeroItem, registro54.Codigo, registro54.Descricao,
                    registro54.Quantidade, registro54.Valor, registro54.ValorDescontoDespesa, registro54.BasedeCalculo,
                    registro54.BaseST, registro54.ValorIpi, registro54.Aliquota));

            //SIN_Registro60M
            foreach (Registro60M registro60M in Registros60M)
                retorno = GetRetorno(SINPED.SIN_Registro60M(registro60M.Emissao.ToShortDateString(), registro60M.NumSerie, registro60M.NumOrdem, registro60M.ModeloDoc,
                    registro60M.CooInicial, registro60M.CooFinal, registro60M.CRZ, registro60M.CRO, registro60M.VendaBruta,
                    registro60M.ValorGT));

            //SIN_Registro60D
            foreach (Registro60D registro60D in Registros60D)
                retorno = GetRetorno(SINPED.SIN_Registro60D(registro60D.Emissao.ToShortDateString(), registro60D.NumSerie, registro60D.Codigo, registro60D.StAliquota,
                    registro60D.Quantidade, registro60D.Valor, registro60D.BaseDeCalculo, registro60D.ValorIcms));

            //SIN_Registro60A
            foreach (Registro60A registro60A in Registros60A)
                retorno = GetRetorno(SINPED.SIN_Registro60A(registro60A.Emissao.ToShortDateString(), registro60A.NumSerie, registro60A.StAliquota,
                    registro60A.Valor));

            //SIN_Registro60R
            foreach (Registro60R registro60R in Registros60R)
                retorno = GetRetorno(SINPED.SIN_Registro60R(registro60R.Aliquota, registro60R.Codigo, registro60R.MesAno, registro60R.BaseDeCalculo,
                    registro60R.Qtd, registro60R.Valor));

            //SIN_Registro75
            foreach (Registro75 registro75 in Registros75)
                retorno = GetRetorno(SINPED.SIN_Registro75(registro75.Codigo, registro75.DataInicial.ToShortDateString(), registro75.DataFinal.ToShortDateString(),
                    registro75.Descricao, registro75.NCM, registro75.Unidade, registro75.AliquotaICMS, registro75.AliquotaIPI,
                    registro75.BaseST, registro75.Reducao));

            //Gerar o Arquivo
            retorno = GetRetorno(SINPED.SIN_Gerar(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SINTEGRA.txt")));
        }

        /// <summary>
        /// Converts the pointer that the native calls return into text. Any reply other than "OK"
        /// is the component's error message and is thrown, so a rejected record or an unwritten
        /// file stops the generation.
        /// </summary>
        private string GetRetorno(IntPtr strPtr)
        {
            // Reads the pointer as a null-terminated ANSI string and copies it into a managed
            // string. An IntPtr.Zero pointer gives null, which is thrown as an error too.
            string retorno = Marshal.PtrToStringAnsi(strPtr);
            if (retorno != "OK")
                throw new Exception(retorno);
            return retorno;
        }
    }
}
