/*
 * Builds and sends one NFS-e (service invoice) through the native SSNFSe library, calling its
 * exported functions in a fixed order. Callers fill the Identificacao, Prestador, Tomador and
 * Servico sub-objects and the flat properties, then call Enviar. Enviar initializes the library,
 * pushes each section in turn and finally transmits. No handle is passed between these calls, so
 * the native side must hold the invoice between them, which makes the order binding. Results come
 * back through the bool return value and the Retorno object, whose Status becomes -1 with a
 * message on any failure.
 */
using System;
using System.Runtime.InteropServices;
using SuperNF.Interfaces.NFSe;

namespace SuperNF.Classes
{
    public class NFSe : Interfaces.NFSe.INFSe
    {
        /// <summary>
        /// Each import binds one SSNFSe export. The I1 return marshalling reads the native bool as
        /// a single byte. SetLastError keeps the native error code readable through
        /// Marshal.GetLastWin32Error after the call.
        /// </summary>
        [DllImport("SSNFSe", EntryPoint = "Inicializar", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLInicializar(string certificado, string chave, string provedor, int codigoMunicipio, int tipoAmbiente);

        [DllImport("SSNFSe", EntryPoint = "Identificacao", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLIdentificacao(string numero, string serie, string tipo, string natOpe, string status, string outrasInfo, string dhEmi, string regimeEspecialTrib, bool optanteSN, bool incentivoCultural, bool producao);

        [DllImport("SSNFSe", EntryPoint = "Servico", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLServico(double valorServicos, double valorDeducoes, double valorPis, double valorCofins, double valorInss, double valorIr, double valorCsll, double valorIssRetido, double outrasRetencoes, double descInc, double descCon, double baseCalc, double aliquota, double valorIss, double valorLiq, string issRetido, string itemListaServico, string codigoTribMun, string discriminacao, string codMun, string exigibilidadeIss, string codPais, string munIncidencia);

        [DllImport("SSNFSe", EntryPoint = "Prestador", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLPrestador(string razaoSocial, string cnpj, string inscMun, string endereco, string senha, string fraseSecreta, int codigoUf);

        [DllImport("SSNFSe", EntryPoint = "Tomador", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLTomador(string cpfCnpj, string razaoSocial, string inscMun, string inscEst, string logradouro, string numero, string complemento, string bairro, string xMun, string cMun, string Uf, string cep, string cPais, string xPais, string telefone, string email);

        [DllImport("SSNFSe", EntryPoint = "Intermediario", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLIntermediario(string cpfCnpj, string razaoSocial, string inscMun);

        [DllImport("SSNFSe", EntryPoint = "ConstrucaoCivil", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLConstrucaoCivil(string codigoObra, string art);

        [DllImport("SSNFSe", EntryPoint = "Enviar", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DLLEnviar(int nLote);

        /// <summary>
        /// Returns a pointer to the library's last error text, which GetUltimoErro turns into a
        /// managed string for the failure messages in Enviar.
        /// </summary>
        [DllImport("SSNFSe", EntryPoint = "GetUltimoErro", SetLastError = true)]
        private static extern IntPtr DLLGetUltimoErro();

        /// <summary>
        /// Creates every sub-object that Enviar dereferences, so a fresh instance can be sent
        /// without null checks. If a caller later sets one of them to null, Enviar fails through
        /// its catch block instead of a native error.
        /// </summary>
        public NFSe()
        { 
            Identificacao = new NFSeIdentificacao();
            Prestador = new NFSePrestador();
            Servico = new NFSeServico();
            Tomador = new NFSeTomador();
            Retorno = new NFSeRetorno();
        }

        public INFSeIdentificacao Identificacao
        {
            get;set;
        }

        public INFSePrestador Prestador
        {
            get;set;
        }

        public INFSeServico Servico
        {
            get;set;
        }

        public INFSeTomador Tomador
        {
            get;set;
        }

        public DateTime DataEmissao
        {
            get;
            set;
        }

        public string NaturezaOperacao
        {
            get;
            set;
        }

        public string RegimeEspecialTributacao
        {
            get;
            set;
        }

        public bool OptanteSimplesNacional
        {
            get;
            set;
        }

        public bool IncentivadorCultural
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }

        public string OutrasInformacoes
        {
            get;
            set;
        }

        /// <summary>
        /// Passed unchanged to Inicializar and also mapped to the production flag of the
        /// Identificacao call, where only the value 1 counts as true.
        /// </summary>
        public int TipoAmbiente
        {
            get;
            set;
        }

        public string Certificado
        {
            get;
            set;
        }

        public int CodigoMunicipio
        {
            get;
            set;
        }

        /// <summary>
        /// The private setter keeps the constructor's instance as the one Enviar writes failures
        /// to. On success Enviar leaves it untouched, so Status keeps its earlier value, which is 0
        /// on a new object.
        /// </summary>
        public INFSeRetorno Retorno { get; private set; }

        public string Provedor
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the native pointer as a platform string (UTF-16 on Windows), and this method does
        /// not free the buffer. A zero pointer yields null, which string.Format prints as empty
        /// text.
        /// </summary>
        public string GetUltimoErro()
        {
            IntPtr ptr = DLLGetUltimoErro();

            return Marshal.PtrToStringAuto(ptr);
        }

        /// <summary>
        /// Turns null into an empty string. Only the Prestador fields pass through it, so only
        /// those are guaranteed non-null when they reach the native side.
        /// </summary>
        private string GetString(string str)
        {
            return string.IsNullOrEmpty(str) ? "" : str;
        }

        /// <summary>
        /// Runs six native steps in order and stops at the first that returns false. It then sets
        /// Retorno.Status to -1 and a message that ends with the library's last error. It returns
        /// true only when all six succeed.
        /// </summary>
        public bool Enviar()
        {
            try
            {
                // Initialization runs before any section is pushed. If it fails, the method
                // returns before Identificacao, Prestador, Tomador or Servico are sent.
                bool res = DLLInicializar(Certificado, "<CHAVE_DE_LICENCA>", Provedor, CodigoMunicipio, TipoAmbiente);

                if (!res)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro ao inicializar a biblioteca SSNFe.\n{0}", GetUltimoErro());

                    return false;
                }

                // The emission date is sent as text in the current culture's short date pattern,
                // so its format depends on the machine's locale. The last argument is true only
                // for TipoAmbiente 1; for example, 2 gives false.
                res = DLLIdentificacao(Identificacao.Numero, Identificacao.Serie, Identificacao.Tipo, NaturezaOperacao, Status, OutrasInformacoes, DataEmissao.ToShortDateString(), RegimeEspecialTributacao, OptanteSimplesNacional, IncentivadorCultural, TipoAmbiente == 1);

                if (!res)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro na identificação da NFS-e.\n{0}", GetUltimoErro());

                    return false;
                }

                int codUf = 0;

                // UF is sent as a numeric code: "35" parses to 35. A letter code such as "SP", or
                // a null or empty value, fails TryParse and leaves codUf at 0.
                Int32.TryParse(GetString(Prestador.UF), out codUf);

                res = DLLPrestador(GetString(Prestador.RazaoSocial), GetString(Prestador.Cnpj), GetString(Prestador.InscricaoMunicipal), GetString(Prestador.Endereco), GetString(Prestador.Senha), GetString(Prestador.FraseSecreta), codUf);
                
                if (!res)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no prestador da NFS-e.\n{0}", GetUltimoErro());

                    return false;
                }

                // Unlike the Prestador fields, the Tomador strings are passed as they are, without
                // the null-to-empty conversion.
                res = DLLTomador(Tomador.CpfCnpj, Tomador.RazaoSocial, Tomador.InscricaoMunicipal, Tomador.InscricaoEstadual, Tomador.Logradouro, Tomador.Numero, Tomador.Complemento, Tomador.Bairro, Tomador.NomeMunicipio, Tomador.CodigoMunicipio, Tomador.Uf, Tomador.CEP, Tomador.CodigoPais, Tomador.NomePais, Tomador.Telefone, Tomador.Email);
                
                if (!res)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no tomador da NFS-e.\n{0}", GetUltimoErro());

                    return false;
                }

                // The issRetido argument is always an empty string here; the withheld ISS amount
                // travels separately in Valores.ValorIssRetido. The amounts are positional
                // doubles, so reordering the Valores arguments would swap values without any
                // error.
                res = DLLServico(Servico.Valores.Servicos, Servico.Valores.Deducoes, Servico.Valores.Pis, Servico.Valores.Cofins, Servico.Valores.Inss, Servico.Valores.Ir, Servico.Valores.Csll, Servico.Valores.ValorIssRetido, Servico.Valores.OutrasRetencoes, Servico.Valores.DescontoIncondicionado, Servico.Valores.DescontoCondicionado, Servico.Valores.BaseCalculo, Servico.Valores.Aliquota, Servico.Valores.Iss, Servico.Valores.ValorLiquido, "", Servico.ItemListaServico, Servico.CodigoTributacaoMunicipio, Servico.Discriminacao, Servico.CodigoMunicipio, Servico.ExigibilidadeISS, Servico.CodigoPais, Servico.MunicipioIncidencia);

                if (!res)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro no serviço da NFS-e.\n{0}", GetUltimoErro());

                    return false;
                }

                // This is the only step that transmits, and it uses lot number 1 on every call.
                res = DLLEnviar(1);

                if (!res)
                {
                    Retorno.Status = -1;
                    Retorno.Mensagem = string.Format("Ocorreu um erro ao enviar a NFS-e.\n{0}", GetUltimoErro());

                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                // Catches what the bool results cannot report, such as DllNotFoundException when
                // SSNFSe cannot be loaded, EntryPointNotFoundException, or a
                // NullReferenceException from a sub-object set to null. Here the message carries
                // the exception text instead of the native error.
                Retorno.Status = -1;
                Retorno.Mensagem = string.Format("Erro na geração/envio da NFS-e.\n{0}", ex.Message);

                return false;
            }
        }  
    }
}
