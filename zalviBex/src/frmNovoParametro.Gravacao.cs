/*
 * Writes the settings collected by the parameter form to three places: section and key entries in
 * NFeProps.xml through NFeMap.Inserir, the bound Configuracao record to the local database through
 * an NHibernate session, and the PAF identification data through acbrAac.SalvarArquivo. Each
 * target has its own method, and none of them depends on state set by another. AddXmlAttribute and
 * NormalizeValue are small helpers: one builds a valued XML attribute, the other swaps the
 * single-letter flags "S" and "N" for looked-up text.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ACBrFramework.AAC;
using ACBrFramework.PAF;
using DevExpress.XtraEditors;
using NHibernate;
using zalviBex.Modelos;
using Singletons;

namespace zalviBex
{
    public partial class frmNovoParametro : JanelaPDV
    {
        /// <summary>
        /// CreateAttribute only makes an attribute owned by the document. The caller still has to
        /// add the returned attribute to an element's Attributes, or it is never written.
        /// </summary>
        private System.Xml.XmlAttribute AddXmlAttribute
            (System.Xml.XmlDocument arquivoConfiguracao, string chmProps, string valor)
        {
            XmlAttribute propriedade = arquivoConfiguracao.CreateAttribute(chmProps);
            propriedade.Value = valor;
            return propriedade;
        }

        private void GravarNFeMap()
        {
            // The file name is appended directly, so CaminhoPAF20 must already end with a path
            // separator.
            String CaminhoArqMap = Constantes.CaminhoPAF20 + "NFeProps.xml";
            Util.ArquivoINI a = new Util.ArquivoINI(CaminhoArqMap);
            var chave_inclusao = "AutomacaoComercial-Inclusao";
            var chave_exportacao = "AutomacaoComercial-Exportacao";
            string nfemap;
            // Only an exact match with the looked-up text selects plain "3.0". Any other text,
            // including an empty combo, selects the variant with the complementary layout file.
            if (comboTipoParametro.Text != StringTable.LookupName(15765))
                nfemap = "3.0 C/ arquivo complementar de Leiaute";
            else
                nfemap = "3.0";
            NFeMap.Inserir(a, chave_inclusao, "nfemap", nfemap);
            // These three entries are written on every save under the same looked-up section. The
            // last one stores editValor.Text exactly as typed, without validation.
            NFeMap.Inserir(a, StringTable.LookupName(15778), "nfe", "2.00");
            NFeMap.Inserir(a, StringTable.LookupName(15778), StringTable.LookupName(15851), "3.10");
            NFeMap.Inserir(a, StringTable.LookupName(15778), StringTable.LookupName(15871), editValor.Text);
            // The export section is filled only when the selected index equals the index returned
            // by the helper. For any other selection this method writes nothing to that section.
            if (comboTipoParametro.SelectedIndex == ArrayIndexHelper.GetArrayIndex(6220))
            {
                NFeMap.Inserir(a, chave_exportacao, "nfe", "2.00");
                NFeMap.Inserir(a, chave_exportacao, StringTable.LookupName(15851), "3.10");
                NFeMap.Inserir(a, chave_exportacao, StringTable.LookupName(15871), editValor.Text);
            }
        }

        private void SalvarConfiguracao()
        {
            // Each save opens a new session from the shared factory.
            ISession conexao = AppInfo.ConexaoLocal.Factory.OpenSession();
            // AppInfo.Configuracao is replaced only after Salvar returns. An exception there
            // leaves the previous record in place; the session is closed either way.
            try
            {
                pAFParametrosDAO.Salvar(conexao, ((Configuracao) ConfigBindingSource.Current));
            }
            finally
            {
                conexao.Close();
            }
            AppInfo.Configuracao = (Configuracao) ConfigBindingSource.Current;
        }

        private void SalvarArquivoAAC()
        {
            // Each check box is saved to the flag HandleFormLoad reads it from.
            acbrAac.IdentPAF.Paf.RealizaPreVenda = chkRealizaPreVenda.Checked;
            acbrAac.IdentPAF.Paf.RealizaDAVECF = chkRealizaDAVECF.Checked;
            acbrAac.IdentPAF.Paf.RealizaDAVNaoFiscal = chkRealizaDAVNaoFiscal.Checked;
            acbrAac.IdentPAF.Paf.RealizaDAVOS = chkRealizaDAVOS.Checked;
            acbrAac.IdentPAF.Paf.DAVConfAnexoII = chkDAVConfAnexoII.Checked;
            acbrAac.IdentPAF.Paf.RealizaLancamentoMesa = chkRealizaLancamentoMesa.Checked;
            acbrAac.IdentPAF.Paf.IndiceTecnicoProd = chkIndiceTecnicoProd.Checked;
            acbrAac.IdentPAF.Paf.BarSimiliarECFRestaurante = chkBarSimiliarECFRestaurante.Checked;
            acbrAac.IdentPAF.Paf.BarSimiliarECFComum = chkBarSimiliarECFComum.Checked;
            acbrAac.IdentPAF.Paf.BarSimiliarBalanca = chkBarSimiliarBalanca.Checked;
            acbrAac.IdentPAF.Paf.UsaImpressoraNaoFiscal = chkUsaImpressoraNaoFiscal.Checked;
            acbrAac.IdentPAF.Paf.DAVDiscrFormula = chkDAVDiscrFormula.Checked;
            acbrAac.IdentPAF.Paf.ImpedeVendaVlrZero = chkImpedeVendaVlrZero.Checked;
            acbrAac.IdentPAF.Paf.AcumulaVolumeDiario = chkAcumulaVolumeDiario.Checked;
            acbrAac.IdentPAF.Paf.ArmazenaEncerranteIniFinal = chkArmazenaEncerranteIniFinal.Checked;
            acbrAac.IdentPAF.Paf.CadastroPlacaBomba = chkCadastroPlacaBomba.Checked;
            acbrAac.IdentPAF.Paf.IntegradoComBombas = chkIntegradoComBombas.Checked;

            // These text boxes are copied unchanged, so an empty box saves an empty value.
            acbrAac.IdentPAF.NumeroLaudo = txtNumeroLaudo.Text;
            acbrAac.IdentPAF.Paf.Nome = txtNomePAF.Text;
            acbrAac.IdentPAF.VersaoER = txtVersaoER.Text;

            // The company identification comes from the string table, not from the form, so the
            // user cannot change it here.
            acbrAac.IdentPAF.Empresa.CNPJ = StringTable.LookupName(15921);
            acbrAac.IdentPAF.Empresa.RazaoSocial = StringTable.LookupName(15970);
            acbrAac.IdentPAF.Empresa.Endereco = StringTable.LookupName(15999);
            acbrAac.IdentPAF.Empresa.Cidade = StringTable.LookupName(16012);
            acbrAac.IdentPAF.Empresa.Uf = StringTable.LookupName(16017);
            acbrAac.IdentPAF.Empresa.Telefone = StringTable.LookupName(16046);

            acbrAac.IdentPAF.Paf.Versao = "3.10";
            acbrAac.IdentPAF.Paf.Linguagem = StringTable.LookupName(16087);
            acbrAac.IdentPAF.Paf.BancoDados = StringTable.LookupName(1922);
            acbrAac.IdentPAF.Paf.SistemaOperacional = StringTable.LookupName(16092);
            acbrAac.IdentPAF.Paf.NomeExecutavel = StringTable.LookupName(16109);

            // Casting the helper's indices to the enums does not check that each value is a
            // defined member.
            acbrAac.IdentPAF.Paf.TipoDesenvolvimento = (TipoDesenvolvimento)ArrayIndexHelper.GetArrayIndex(6224);
            acbrAac.IdentPAF.Paf.TipoFuncionamento = (TipoFuncionamento)ArrayIndexHelper.GetArrayIndex(6228);
            acbrAac.IdentPAF.Paf.TipoIntegracao = (TipoIntegracao)ArrayIndexHelper.GetArrayIndex(6232);

            // The hash is a looked-up string and is not computed from the executable at this
            // point.
            acbrAac.IdentPAF.Paf.Md5Executavel = StringTable.LookupName(16124);
            // The file is written only after every property above is set. Any exception from
            // SalvarArquivo reaches the caller uncaught.
            acbrAac.SalvarArquivo();
        }

        /// <summary>
        /// Only an exact, case-sensitive "S" or "N" is replaced. Anything else is returned as is,
        /// so "s" stays "s" and null stays null.
        /// </summary>
        private String NormalizeValue(String strProriedade)
        {
            if (strProriedade == "S")
                return StringTable.LookupName(16140);

            else if (strProriedade == "N")
                return StringTable.LookupName(16158);

            else
                return strProriedade;
        }
    }
}
