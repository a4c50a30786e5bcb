/*
 * Holds one registration record for a person or company, extending ModeloSincronizacao, with
 * address, contact, document, credit and login fields. TipoPessoa stores the kind of person, and
 * TipoPessoaStr is a text view over that same value with no storage of its own. Role flags and a
 * GrupoUsuario reference tie the record to the permission model in GrupoUsuario and
 * GrupoUsuarioPermissao.
 */
using System;
using zalviBex.Enums;

namespace zalviBex.Modelos
{
    public class Correntista : ModeloSincronizacao
    {
        public virtual TipoPessoaEnum TipoPessoa { get; set; }
        /// <summary>
        /// Example: setting "pessoa física" in lower case stores Juridica, so it reads back as
        /// "Pessoa Jurídica".
        /// </summary>
        public virtual String TipoPessoaStr
        {
            get
            {
                // Any value other than Fisica reads back as "Pessoa Jurídica".
                return this.TipoPessoa == TipoPessoaEnum.Fisica ? "Pessoa Física" : "Pessoa Jurídica";
            }
            set 
            {
                // Only the exact text "Pessoa Física", with matching case and accent, selects
                // Fisica. Null, empty or any other text becomes Juridica.
                this.TipoPessoa = value == "Pessoa Física" ? TipoPessoaEnum.Fisica : TipoPessoaEnum.Juridica;
            }
        }
        public virtual String NomeFantasia { get; set; }
        public virtual String RazaoSocial { get; set; }
        public virtual String Contato { get; set; }
        public virtual DateTime DataNascimento { get; set; }
        public virtual String CEP { get; set; }
        public virtual String Logradouro { get; set; }
        public virtual String Numero { get; set; }
        public virtual String Bairro { get; set; }
        /// <summary>
        /// Cidade and UF are held separately, and nothing in this class checks that they agree.
        /// </summary>
        public virtual Cidade Cidade { get; set; }
        public virtual String UF { get; set; }
        public virtual String CPF_CNPJ { get; set; }
        public virtual String RG_IE { get; set; }
        public virtual String Telefone { get; set; }
        public virtual String Celular { get; set; }
        public virtual String FAX { get; set; }
        public virtual String Email { get; set; }
        public virtual Decimal LimiteCredito { get; set; }
        public virtual DateTime DataCadastro { get; set; }
        public virtual String Observacoes { get; set; }
        public virtual Byte[] Imagem { get; set; }
        /// <summary>
        /// Cliente, Funcionario and Fornecedor are independent flags, so one record can hold
        /// several roles at once.
        /// </summary>
        public virtual Boolean Cliente { get; set; }
        public virtual Boolean Funcionario { get; set; }
        public virtual Boolean Fornecedor { get; set; }
        public virtual String EstadoCivil { get; set; }
        public virtual Boolean Inativo { get; set; }
        public virtual String Usuario { get; set; }
        public virtual String Senha { get; set; }
        public virtual Decimal FUN_LimiteDesconto { get; set; }
        public virtual Boolean Liberador { get; set; }
        /// <summary>
        /// Kept apart from LimiteCredito, and no code here updates one from the other.
        /// </summary>
        public virtual Decimal LimiteCreditoSaldo { get; set; }
        public virtual String CEST { get; set; }
        public virtual GrupoUsuario GrupoUsuario { get; set; }
    }
}
