/*
 * Holds one R01 record as plain data with no logic: the developer's identification, the program's
 * name, version, MD5 and main executable, and a start and end date. Every property is virtual,
 * which lets NHibernate, the data layer the program uses, build lazy-loading proxies of the class.
 */
using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Registro R01 do PAF-ECF: identificação do ECF, do usuário, da empresa desenvolvedora (SH) e
    /// do programa.
    /// </summary>
    public class PAF_R01
    {
        public virtual Int32 Id { get; set; }
        public virtual String CNPJ_SH { get; set; }
        public virtual String IE_SH { get; set; }
        public virtual String IM_SH { get; set; }
        public virtual String Denominacao_SH { get; set; }
        public virtual String Endereco_SH { get; set; }
        public virtual String Numero_SH { get; set; }
        public virtual String Complemento_SH { get; set; }
        public virtual String Cidade_SH { get; set; }
        public virtual String UF_SH { get; set; }
        public virtual String CEP_SH { get; set; }
        public virtual String Contato_SH { get; set; }
        public virtual String NomePAFECF { get; set; }
        public virtual String VersaoPAFECF { get; set; }
        /// <summary>
        /// Plain text: nothing here checks its length or format.
        /// </summary>
        public virtual String MD5PAFECF { get; set; }
        /// <summary>
        /// No rule here keeps DataInicial on or before DataFinal.
        /// </summary>
        public virtual DateTime DataInicial { get; set; }
        public virtual DateTime DataFinal { get; set; }
        public virtual String VersaoER { get; set; }
        public virtual String NumeroLadoPAFECF { get; set; }
        public virtual String NomePrincipalExecutavel { get; set; }
    }
}
