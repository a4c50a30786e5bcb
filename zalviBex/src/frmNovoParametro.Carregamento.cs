/*
 * Loads the PAF (fiscal point-of-sale) parameters into the form and looks for a fiscal printer
 * (ECF). HandleFormLoad points acbrAac at the auxiliary file, copies its authorised ECF list and
 * flags into the grid and check boxes, binds the stored Configuracao and then reads the IBPT XML
 * settings. ProcurarECF checks the printer combo boxes, connects through ACBrECF to read the
 * serial number and grand total, and merges them into acbrAac.IdentPAF.ECFsAutorizados before
 * rebinding grdECFs. Both methods work on the same acbrAac object and grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ACBrFramework.AAC;
using ACBrFramework.ECF;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using zalviBex.Modelos;

namespace zalviBex
{
    public partial class frmNovoParametro : JanelaPDV
    {
        /// <summary>
        /// Each failed check focuses its control and throws. The catch turns the message into an
        /// information box, so no search starts.
        /// </summary>
        private void ProcurarECF(object sender, EventArgs e)
        {
            try
            {
                // A SelectedIndex below 1 rejects both an empty selection (-1) and the first entry
                // (0).
                if (cmbModeloECF.SelectedIndex < 1)
                {
                    cmbModeloECF.Focus();
                    throw new Exception("Atenção: você precisa ter no mínimo porta COM1, para poder achar uma impressora ");
                }
                if (String.IsNullOrEmpty(cmbPortaECF.Text))
                {
                    cmbPortaECF.Focus();
                    throw new Exception("Selecione ou digite a porta onde está a impressora!");
                }
                if (String.IsNullOrEmpty(cmbVelocidadeECF.Text))
                {
                    cmbVelocidadeECF.Focus();
                    throw new Exception("Modelo / Classe da impressora não estava selecionava, uma busca genérica será realizada");
                }
                // Only a Yes answer runs the search. No returns without a message and leaves the
                // list unchanged.
                if (Help.ShowMessageBox(
                    String.Format("Vou procurar a impressora:{0} na Porta {1} senão encontrar a mesma pode ficar travado! Deseja continuar?", cmbModeloECF.Text, cmbPortaECF.Text),
                    Mensagem.TituloPadrao, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                )
                {
                    string numeroSerie;
                    Decimal grandeTotal;
                    Cursor.Current = Cursors.WaitCursor;
                    // The using block disposes the ECF object even when Ativar throws. Enum.Parse
                    // throws when the combo text is not a ModeloECF name, and Convert.ToInt32
                    // throws on a non-numeric speed. All of these end in the catch.
                    using (ACBrECF ecf = new ACBrECF())
                    {
                        ecf.Modelo = (ModeloECF)Enum.Parse(typeof(ModeloECF), cmbModeloECF.Text);
                        ecf.Device.Porta = cmbPortaECF.Text;
                        ecf.Device.TimeOut = 3;
                        ecf.Device.Baud = Convert.ToInt32(cmbVelocidadeECF.Text);
                        ecf.Ativar();
                        numeroSerie = ecf.NumSerie;
                        grandeTotal = ecf.GrandeTotal;
                        ecf.Desativar();
                    }
                    Cursor.Current = Cursors.Default;
                    AACECF acbecf = null;
                    // FirstOrDefault takes the first entry with the same serial. On a match its
                    // grand total is updated and the collection is rebuilt from the snapshot, so
                    // the count stays the same. An unknown serial is appended with CNI 2 and CRO
                    // 1.
                    List<AACECF> lstacf = acbrAac.IdentPAF.ECFsAutorizados.ToList();
                    acbecf = lstacf.Where(c => c.NumeroSerie == numeroSerie).FirstOrDefault();
                    if (acbecf != null)
                    {
                        acbecf.ValorGT = grandeTotal;
                        acbrAac.IdentPAF.ECFsAutorizados.Clear();
                        foreach (AACECF ecff in lstacf)
                            acbrAac.IdentPAF.ECFsAutorizados.Add(ecff);
                    }
                    else
                    {
                        acbecf = new AACECF();
                        acbecf.CNI = 2;
                        acbecf.CRO = 1;
                        acbecf.NumeroSerie = numeroSerie;
                        acbecf.ValorGT = grandeTotal;
                        acbrAac.IdentPAF.ECFsAutorizados.Add(acbecf);
                    }
                    // A new list is assigned so the grid rebinds and shows the updated or added
                    // entry.
                    grdECFs.DataSource = acbrAac.IdentPAF.ECFsAutorizados.ToList();
                    Help.ShowMessageBox("Se sua ECF não estiver presente na lista feche o programa abra-o novamente e tente buscar novamente!"
, Mensagem.TituloPadrao, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
            }
            catch (Exception ex)
            {
                // An exception can skip the reset after the using block, so the wait cursor is
                // cleared here too.
                Cursor.Current = Cursors.Default;
                Help.ShowMessageBox(ex.Message, Mensagem.TituloPadrao, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// The body is empty, so an event wired to this handler does nothing.
        /// </summary>
        private void IgnoreEvent(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This runs only when the file Arquivos\IBPT exists under the startup folder. The check
        /// box is ticked before the UF is read, so it stays ticked even if the lookup fails. A file
        /// that is not valid XML throws from doc.Load, which is outside the try.
        /// </summary>
        private void LoadXmlSettings() {


            string caminho = System.IO.Path.Combine(Application.StartupPath, "Arquivos\\IBPT");

            if (System.IO.File.Exists(caminho))
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(caminho);
                XmlEnabledCheck.Checked = true;
                try
                {
                    // A missing tabela_ndc, uf_versao or registro element makes the indexer return
                    // null. The resulting exception is swallowed and cmbUF keeps its value.
                    cmbUF.SelectedItem = doc["tabela_ndc"]["uf_versao"]["registro"].GetAttribute("uf");
                }
                catch (Exception)
                {

                }

            }
        }

        private void HandleFormLoad(object sender, EventArgs e)
        {

            // The auxiliary file is opened only if it exists. Otherwise the flags below come from
            // acbrAac as it stands, and saving creates the file.
            acbrAac.NomeArquivoAux = caminhoArquivoAAC;
            if (System.IO.File.Exists(caminhoArquivoAAC))
            {
                acbrAac.AbrirArquivo();
            }

            // The grid gets a list copy of the authorised ECFs, the same way ProcurarECF rebinds
            // it.
            grdECFs.DataSource = acbrAac.IdentPAF.ECFsAutorizados.ToList();
            // Each check box below shows one Paf flag. Nothing is written back to acbrAac here.
            chkRealizaPreVenda.Checked = acbrAac.IdentPAF.Paf.RealizaPreVenda;

            chkRealizaDAVECF.Checked = acbrAac.IdentPAF.Paf.RealizaDAVECF;

            chkRealizaDAVNaoFiscal.Checked = acbrAac.IdentPAF.Paf.RealizaDAVNaoFiscal;

            chkRealizaDAVOS.Checked = acbrAac.IdentPAF.Paf.RealizaDAVOS;

            chkDAVConfAnexoII.Checked = acbrAac.IdentPAF.Paf.DAVConfAnexoII;

            chkRealizaLancamentoMesa.Checked = acbrAac.IdentPAF.Paf.RealizaLancamentoMesa;

            chkIndiceTecnicoProd.Checked = acbrAac.IdentPAF.Paf.IndiceTecnicoProd;

            chkBarSimiliarECFRestaurante.Checked = acbrAac.IdentPAF.Paf.BarSimiliarECFRestaurante;

            chkBarSimiliarECFComum.Checked = acbrAac.IdentPAF.Paf.BarSimiliarECFComum;

            chkBarSimiliarBalanca.Checked = acbrAac.IdentPAF.Paf.BarSimiliarBalanca;

            chkUsaImpressoraNaoFiscal.Checked = acbrAac.IdentPAF.Paf.UsaImpressoraNaoFiscal;

            chkDAVDiscrFormula.Checked = acbrAac.IdentPAF.Paf.DAVDiscrFormula;

            chkImpedeVendaVlrZero.Checked = acbrAac.IdentPAF.Paf.ImpedeVendaVlrZero;

            chkAcumulaVolumeDiario.Checked = acbrAac.IdentPAF.Paf.AcumulaVolumeDiario;

            chkArmazenaEncerranteIniFinal.Checked = acbrAac.IdentPAF.Paf.ArmazenaEncerranteIniFinal;

            chkCadastroPlacaBomba.Checked = acbrAac.IdentPAF.Paf.CadastroPlacaBomba;

            chkIntegradoComBombas.Checked = acbrAac.IdentPAF.Paf.IntegradoComBombas;

            txtNumeroLaudo.Text = acbrAac.IdentPAF.NumeroLaudo;
            txtNomePAF.Text = acbrAac.IdentPAF.Paf.Nome;
            txtVersaoER.Text = acbrAac.IdentPAF.VersaoER;

            // The configuration is read as a single row. When none exists, a new default
            // Configuracao is bound so the bound fields still have a source.
            Configuracao config = AppInfo.ConexaoLocal.Sessao.QueryOver<Configuracao>().SingleOrDefault();
            if (config == null)
                config = new Configuracao();
            ConfigBindingSource.DataSource = config;
            // This runs last, so the check boxes and bindings are already filled if reading the
            // XML throws.
            LoadXmlSettings();
        }

    }
}
