// Stand-in for the ACBr PAF-ECF auxiliary file component (ACBrAAC) and the PAF identification
// enums. The identification (company, PAF-ECF, parameters, authorised ECFs) is written to
// NomeArquivoAux (relative to the program folder) as "Grupo.Campo=valor" lines, encoded with
// the key the program gives through OnGetChave/Chave (each byte XOR the key, then Base64). A
// missing file reads as an empty identification; a wrong key fails to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ACBrFramework.PAF;

namespace ACBrFramework.PAF
{
    /// <summary>
    /// These three enums have no members in this stub, so a value read back from the auxiliary file
    /// can only be a bare number cast to the enum. The ACBr library declares named members for
    /// them.
    /// </summary>
    public enum TipoDesenvolvimento { }
    public enum TipoFuncionamento { }
    public enum TipoIntegracao { }
}

namespace ACBrFramework.AAC
{
    /// <summary>ECF autorizado a funcionar com o PAF-ECF.</summary>
    public class AACECF
    {
        public string NumeroSerie { get; set; }
        public decimal ValorGT { get; set; }
        public int CNI { get; set; }
        public int CRO { get; set; }
    }

    public class EmpresaPAF
    {
        public string CNPJ { get; set; }
        public string RazaoSocial { get; set; }
        public string Endereco { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Telefone { get; set; }
    }

    /// <summary>Dados e parâmetros de configuração do PAF-ECF.</summary>
    public class ParametrosPAF
    {
        public string Nome { get; set; }
        public string Versao { get; set; }
        public string Linguagem { get; set; }
        public string BancoDados { get; set; }
        public string SistemaOperacional { get; set; }
        public string NomeExecutavel { get; set; }
        public string Md5Executavel { get; set; }
        public string Guid { get; set; }
        public bool TrocoEmCartao { get; set; }
        public TipoDesenvolvimento TipoDesenvolvimento { get; set; }
        public TipoFuncionamento TipoFuncionamento { get; set; }
        public TipoIntegracao TipoIntegracao { get; set; }
        public bool RealizaPreVenda { get; set; }
        public bool RealizaDAVECF { get; set; }
        public bool RealizaDAVNaoFiscal { get; set; }
        public bool RealizaDAVOS { get; set; }
        public bool DAVConfAnexoII { get; set; }
        public bool RealizaLancamentoMesa { get; set; }
        public bool IndiceTecnicoProd { get; set; }
        public bool BarSimiliarECFRestaurante { get; set; }
        public bool BarSimiliarECFComum { get; set; }
        public bool BarSimiliarBalanca { get; set; }
        public bool UsaImpressoraNaoFiscal { get; set; }
        public bool DAVDiscrFormula { get; set; }
        public bool ImpedeVendaVlrZero { get; set; }
        public bool AcumulaVolumeDiario { get; set; }
        public bool ArmazenaEncerranteIniFinal { get; set; }
        public bool CadastroPlacaBomba { get; set; }
        public bool IntegradoComBombas { get; set; }
        public bool DesenvolvimentoExecutavelUnico { get; set; }
        public bool DesenvolvimentoEulaProjeto { get; set; }
        public bool DesenvolvimentoTituloMensagemVersaoUsuario { get; set; }
        public bool DesenvolvimentoStaMariaTituloCalculadora { get; set; }
        public bool ArquivoComplementarLeiaute { get; set; }
        public bool ArquivoComplementarNfe { get; set; }
        public bool TratamentoArredondamentoTotalizador { get; set; }
        public bool PagamentoEmTecladoPAF { get; set; }
        public bool ECF2D { get; set; }
        public bool InformarTituloCalculadora { get; set; }
        public bool IntegracaoAutomaticaBematech { get; set; }
        public bool IntegracaoManualBematech { get; set; }
        public bool TefDisc { get; set; }
        public bool LeituraImc { get; set; }
        public bool LeituraMedia { get; set; }
        public bool LtExportadorMataLeao { get; set; }
        public bool LtImprimeNumeroContaAssociado { get; set; }
    }

    public class IdentificacaoPAF
    {
        public string NumeroLaudo { get; set; }
        public string VersaoER { get; set; }
        public EmpresaPAF Empresa { get; } = new EmpresaPAF();
        public ParametrosPAF Paf { get; } = new ParametrosPAF();
        public List<AACECF> ECFsAutorizados { get; } = new List<AACECF>();
    }

    public class ACBrAAC
    {
        const string Marca = "[AAC]";

        public string NomeArquivoAux { get; set; }
        public IdentificacaoPAF IdentPAF { get; private set; } = new IdentificacaoPAF();

        /// <summary>Pede a chave que cifra o arquivo auxiliar.</summary>
        public event EventHandler<ChaveEventArgs> OnGetChave;

        /// <summary>Outro nome de OnGetChave.</summary>
        public event EventHandler<ChaveEventArgs> Chave { add { OnGetChave += value; } remove { OnGetChave -= value; } }

        string Arquivo()
        {
            if (string.IsNullOrEmpty(NomeArquivoAux))
                throw new Exception("AAC: NomeArquivoAux não informado.");
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NomeArquivoAux);
        }

        byte[] Cifrar(byte[] dados)
        {
            ChaveEventArgs e = new ChaveEventArgs();
            OnGetChave?.Invoke(this, e);
            if (string.IsNullOrEmpty(e.Chave))
                throw new Exception("AAC: chave do arquivo auxiliar não informada.");
            byte[] chave = Encoding.UTF8.GetBytes(e.Chave);
            return dados.Select((b, i) => (byte)(b ^ chave[i % chave.Length])).ToArray();
        }

        /// <summary>Grupos gravados: o objeto e o prefixo das suas linhas.</summary>
        IEnumerable<KeyValuePair<string, object>> Grupos()
        {
            yield return new KeyValuePair<string, object>("Ident", IdentPAF);
            yield return new KeyValuePair<string, object>("Empresa", IdentPAF.Empresa);
            yield return new KeyValuePair<string, object>("Paf", IdentPAF.Paf);
        }

        public void AbrirArquivo()
        {
            string arquivo = Arquivo();
            IdentPAF = new IdentificacaoPAF();
            if (!File.Exists(arquivo))
                return;

            string texto;
            try
            {
                texto = Encoding.UTF8.GetString(Cifrar(Convert.FromBase64String(File.ReadAllText(arquivo))));
            }
            catch (FormatException)
            {
                texto = "";
            }
            string[] linhas = texto.Split('\n');
            if (linhas[0] != Marca)
                throw new Exception("AAC: chave inválida ou arquivo auxiliar corrompido: " + arquivo);

            var grupos = Grupos().ToDictionary(g => g.Key, g => g.Value);
            foreach (string linha in linhas.Skip(1))
            {
                int p = linha.IndexOf('='), q = linha.IndexOf('.');
                if (p < 0)
                    continue;
                string valor = linha.Substring(p + 1);
                if (linha.StartsWith("ECF="))
                {
                    string[] c = valor.Split('|');
                    IdentPAF.ECFsAutorizados.Add(new AACECF { NumeroSerie = c[0], ValorGT = decimal.Parse(c[1], System.Globalization.CultureInfo.InvariantCulture), CNI = int.Parse(c[2]), CRO = int.Parse(c[3]) });
                    continue;
                }
                object alvo = grupos[linha.Substring(0, q)];
                var prop = alvo.GetType().GetProperty(linha.Substring(q + 1, p - q - 1));
                Type tipo = prop.PropertyType;
                prop.SetValue(alvo, tipo.IsEnum ? Enum.ToObject(tipo, int.Parse(valor)) : Convert.ChangeType(valor, tipo, System.Globalization.CultureInfo.InvariantCulture), null);
            }
        }

        public void SalvarArquivo()
        {
            var linhas = new List<string> { Marca };
            foreach (var g in Grupos())
                foreach (var prop in g.Value.GetType().GetProperties().Where(x => x.CanWrite))
                {
                    object v = prop.GetValue(g.Value, null);
                    linhas.Add(g.Key + "." + prop.Name + "=" + (v is Enum ? Convert.ToInt32(v).ToString() : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)).Replace("\n", " "));
                }
            foreach (AACECF e in IdentPAF.ECFsAutorizados)
                linhas.Add("ECF=" + e.NumeroSerie + "|" + e.ValorGT.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + e.CNI + "|" + e.CRO);
            File.WriteAllText(Arquivo(), Convert.ToBase64String(Cifrar(Encoding.UTF8.GetBytes(string.Join("\n", linhas)))));
        }
    }
}
