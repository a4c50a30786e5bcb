/*
 * Edits the terminal's settings and keeps part of them in an XML file beside the database record.
 * LoadConfiguration fetches the single Configuracao row from the local connection, or a fresh one
 * if none exists, and puts it in configurationBinding so the bound controls show it. It then reads
 * the SAT XML file to set chkSAT and cmbModeloDF, and calls ModoTrabalhoFiscalAlterado with the
 * stored fiscal mode already in fiscalWorkMode. SaveXmlConfiguration rebuilds that whole XML file
 * from fixed values plus the current cmbModeloDF text, and CreateXmlAttribute and NormalizeValue
 * serve it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using zalviBex.Modelos;
using zalviBex.Util;
using System.Xml;
using System.IO;
using zalviBex.DAO;
using System.Security.Cryptography.X509Certificates;
using zalviBex.Enums;

namespace zalviBex
{
    public partial class frmParametros : XtraForm
    {
        #region CONTROLES
        private XtraTabControl tabControl;
        private XtraTabPage tabEquipamentos;
        private XtraTabPage tabNFCe;
        private Panel panel;
        private GroupControl grpNFCe;
        private ComboBoxEdit cmbAmbienteNFCe;
        private Label lblAmbienteNFCe;
        /// <summary>
        /// Receives the serial number of the certificate picked in SelectCertificate, not a file
        /// path.
        /// </summary>
        private ButtonEdit certificatePathEdit;
        private Label lblCertificado;
        private GroupControl groupPrinter;
        private Label printerLabel;
        private ComboBoxEdit printerCombo;
        /// <summary>
        /// Holds the Configuracao object that LoadConfiguration adds, so controls bound to this
        /// source show and edit that record.
        /// </summary>
        private BindingSource configurationBinding;
        private TextEdit txtTimeoutImpressora;
        private Label serialLabel;
        private ComboBoxEdit comboBoxPort;
        private Label portLabel;
        private ComboBoxEdit cmbModeloImpressora;
        private Label lblModeloImpressora;
        private GroupControl groupScale;
        private TextEdit txtVelocidadeBalanca;
        private Label lblVelocidadeBalanca;
        private ComboBoxEdit scalePortCombo;
        private Label scalePortLabel;
        private ComboBoxEdit scaleModelCombo;
        private Label scaleModelLabel;
        private CheckEdit chkVisualizarAntesImpressao;
        private SimpleButton saveButton;
        private SimpleButton cancelButton;
        private GroupControl groupNetwork;
        private Label lblWebServices;
        private TextEdit txtWebServices;
        private Label portNumberLabel;
        private TextEdit portNumberEdit;
        private Label timeoutLabel;
        private CheckEdit useSslCheck;
        private ComboBoxEdit protocolCombo;
        private Label protocolLabel;
        private ComboBoxEdit encodingCombo;
        private Label encodingLabel;
        private ComboBoxEdit cmbVelocidadeImpressora;
        private Label lblVelocidadeImpressora;
        private GroupControl groupBackup;
        private SimpleButton browseButton;
        private ComboBoxEdit backupFolderCombo;
        private Label backupFolderLabel;
        private Label backupIntervalLabel;
        private TextEdit backupIntervalEdit;
        private SimpleButton btnTestar;
        private ComboBoxEdit backupModeCombo;
        private Label backupModeLabel;
        private SimpleButton btnPAFECF;
        private Label retentionLabel;
        private TextEdit retentionEdit;
        private SimpleButton btnPortas;
        private GroupControl groupDisplay;
        private TextEdit displayWidthEdit;
        private Label displayWidthLabel;
        private TextEdit displayHeightEdit;
        private Label displayHeightLabel;
        private XtraTabPage pageDisplay;
        /// <summary>
        /// Set from the SAT XML file: checked when the numeroSessao node under SAT has text other
        /// than "0".
        /// </summary>
        private CheckEdit chkSAT;
        private Label fiscalLabel1;
        private Label fiscalLabel2;
        /// <summary>
        /// Its text is written, through NormalizeValue, as the ModeloDF attribute of
        /// SATCFG/Config/NF, the same node ReadXmlConfiguration reads back.
        /// </summary>
        private ComboBoxEdit cmbModeloDF;
        private SimpleButton selectCertButton;
        private CheckEdit chkCapturaAutomaticaBalanca;
        private ComboBoxEdit fiscalModeCombo;
        private Label fiscalModeLabel;
        #endregion

        #region ATRIBUTOS
        /// <summary>
        /// Holds NaoConfigurado until LoadConfiguration replaces it with the stored mode.
        /// </summary>
        private ModoTrabalhoFiscalEnum fiscalWorkMode = ModoTrabalhoFiscalEnum.NaoConfigurado;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region CONSTRUTOR
        /// <summary>
        /// No settings are read here; the fields stay at their defaults until LoadConfiguration
        /// runs.
        /// </summary>
        public frmParametros()
        {
            InitializeComponent();
        }
        #endregion

        #region EVENTOS
        /// <summary>
        /// Lists the current user's personal certificates in the standard Windows selection dialog.
        /// OpenExistingOnly makes Open throw if that store does not exist. If the dialog is
        /// cancelled the returned collection is empty and the edit keeps its text.
        /// </summary>
        private void SelectCertificate(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            x509Store.Open(OpenFlags.OpenExistingOnly | OpenFlags.ReadOnly);
            X509Certificate2Collection certificadosInstalados = x509Store.Certificates;

            X509Certificate2Collection certificadosSelecionados = X509Certificate2UI.SelectFromCollection(certificadosInstalados, "Certificados Digitais", "Selecione o certificado digital", X509SelectionFlag.SingleSelection);

            if (certificadosSelecionados.Count > 0)
                certificatePathEdit.Text = certificadosSelecionados[0].SerialNumber;
        }

        /// <summary>
        /// A null result means no row is stored yet. The new Configuracao then gives the binding an
        /// object to edit, so the form still opens.
        /// </summary>
        private void LoadConfiguration(object sender, EventArgs e)
        {
            Configuracao configuracao = NHibernateDAOManager.GetInstancia().DAO<Configuracao>(AppInfo.ConexaoLocal).QueryOver<Configuracao>().SingleOrDefault();

            if (configuracao == null)
                configuracao = new Configuracao();

            configurationBinding.Add(configuracao);
            // Set before ReadXmlConfiguration and ModoTrabalhoFiscalAlterado run, so by then the
            // field holds the stored mode and no longer NaoConfigurado.
            fiscalWorkMode = configuracao.ModoTrabalhoFiscal;
            ReadXmlConfiguration();
            ModoTrabalhoFiscalAlterado();
        }

        /// <summary>
        /// The attribute belongs to the document but is attached to nothing; the caller must append
        /// it to an element's Attributes.
        /// </summary>
        private XmlAttribute CreateXmlAttribute(XmlDocument document, String Atributo, String Valor)
        {
            XmlAttribute atributo = document.CreateAttribute(Atributo);
            atributo.Value = Valor;
            return atributo;
        }

        /// <summary>
        /// Maps the model codes to labels: "55" gives "NF-e", "65" gives "NFC-e", and any other
        /// text, such as "NFC-e" itself, is returned unchanged. A null argument throws on Equals.
        /// </summary>
        private String NormalizeValue(String Valor)
        {
            if (Valor.Equals("55")) return "NF-e";
            else if (Valor.Equals("65")) return "NFC-e";
            else return Valor;
        }

        /// <summary>
        /// A missing file leaves chkSAT and cmbModeloDF as they were. A file that is not valid XML
        /// makes Load throw, and that exception is not caught here.
        /// </summary>
        private void ReadXmlConfiguration()
        {
            String caminhoArquivo = Path.Combine(Global.ConfiguracoesPath, Global.ConfiguracoesSATFile);
            if (File.Exists(caminhoArquivo))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(caminhoArquivo);
                chkSAT.Checked = xml.SingleNode("//SAT/numeroSessao").NotNull(n => n.InnerText != "0");
                // Each indexer returns null when its child element is missing, so the chained
                // access then throws NullReferenceException. The empty catch swallows it and
                // cmbModeloDF keeps its selection. After a save the value read is the label from
                // NormalizeValue, e.g. "NFC-e" rather than "65".
                try
                {
                    cmbModeloDF.SelectedItem = xml["SATCFG"]["Config"]["NF"].GetAttribute("ModeloDF");
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Builds a new document each time and overwrites the file, so any other content in it is
        /// lost. Only NF/ModeloDF comes from the form; every other attribute is a literal.
        /// </summary>
        private void SaveXmlConfiguration()
        {
            String caminhoArquivo = Path.Combine(Global.ConfiguracoesPath, Global.ConfiguracoesSATFile);
            XmlDocument xml = new XmlDocument();
            // node is the document root, named SATCFG. The variable SATCFG below holds the child
            // element named SAT.
            XmlNode node = xml.CreateNode(XmlNodeType.Element, "SATCFG", "");

            XmlNode SATCFG = xml.CreateNode(XmlNodeType.Element, "SAT", "");
            XmlAttribute SATAtributo1 = CreateXmlAttribute(xml, "CaminhoDLL", "Lib\\Windows\\BemaSAT.dll");
            XmlAttribute SATAtributo2 = CreateXmlAttribute(xml, "codUF", "53");

            XmlAttribute SATAtributo3 = SATCFG.Attributes.Append(SATAtributo1);
            XmlAttribute SATAtributo4 = SATCFG.Attributes.Append(SATAtributo2);

            XmlElement SATEmitente = xml.CreateElement("Emitente");
            XmlAttribute SATEmitenteAtributo1 = CreateXmlAttribute(xml, "CaminhoDLL", "11.222.333/0001-81");
            XmlAttribute SATEmitenteAtributo2 = CreateXmlAttribute(xml, "ModeloDF", "111111111111");
            SATEmitente.Attributes.Append(SATEmitenteAtributo1);
            SATEmitente.Attributes.Append(SATEmitenteAtributo2);

            XmlElement SATEnde = xml.CreateElement("Emitente");
            XmlAttribute SATEndeAtributo1 = CreateXmlAttribute(xml, "CaminhoDLL", "Rua Exemplo 100");
            XmlAttribute SATEndeAtributo2 = CreateXmlAttribute(xml, "ModeloDF", "");
            SATEnde.Attributes.Append(SATEndeAtributo1);
            SATEnde.Attributes.Append(SATEndeAtributo2);

            XmlElement SATElemento1 = xml.CreateElement("Elemento1");
            XmlAttribute SATElemento1Atributo1 = CreateXmlAttribute(xml, "ModeloDF", "");
            SATElemento1.Attributes.Append(SATElemento1Atributo1);

            XmlElement SATElemento2 = xml.CreateElement("Elemento2");
            XmlAttribute SATElemento2Atributo1 = CreateXmlAttribute(xml, "ModeloDF", "");
            SATElemento2.Attributes.Append(SATElemento2Atributo1);

            XmlElement SATElemento3 = xml.CreateElement("Elemento3");
            XmlAttribute SATElemento3Atributo1 = CreateXmlAttribute(xml, "ModeloDF", "");
            SATElemento3.Attributes.Append(SATElemento3Atributo1);

            // SAT receives its children in this order: two Emitente elements, Elemento1 to
            // Elemento3, then Elemento4 once it is built.
            SATCFG.AppendChild(SATEmitente);
            SATCFG.AppendChild(SATEnde);
            SATCFG.AppendChild(SATElemento1);
            SATCFG.AppendChild(SATElemento2);
            SATCFG.AppendChild(SATElemento3);

            XmlNode SATElemento4 = xml.CreateNode(XmlNodeType.Element, "Elemento4", "");
            XmlAttribute SATElemento4Atributo1 = CreateXmlAttribute(xml, "codUF", "");
            SATElemento4.Attributes.Append(SATElemento4Atributo1);

            XmlElement SATElemento5 = xml.CreateElement("Elemento5");
            XmlAttribute SATElemento5Atributo1 = CreateXmlAttribute(xml, "ModeloDF", "");
            SATElemento5.Attributes.Append(SATElemento5Atributo1);
            // Elemento4 nests Elemento5, one level deeper than the other SAT children.
            SATElemento4.AppendChild(SATElemento5);

            XmlNode SATConfig = xml.CreateNode(XmlNodeType.Element, "Config", "");
            XmlAttribute SATConfigAtributo1 = CreateXmlAttribute(xml, "CaminhoDLL", "");
            XmlAttribute SATConfigAtributo2 = CreateXmlAttribute(xml, "Atributo1", "");
            SATConfig.Attributes.Append(SATConfigAtributo1);
            SATConfig.Attributes.Append(SATConfigAtributo2);

            XmlElement SATNF = xml.CreateElement("NF");
            XmlAttribute SATNFAtributo1 = CreateXmlAttribute(xml, "ModeloDF", NormalizeValue(cmbModeloDF.Text));
            SATNF.Attributes.Append(SATNFAtributo1);

            XmlElement SATElemento6 = xml.CreateElement("Elemento6");
            XmlAttribute SATElemento6Atributo1 = CreateXmlAttribute(xml, "Atributo2", "Lib\\Windows\\BemaSAT.dll");
            SATElemento6.Attributes.Append(SATElemento6Atributo1);

            // NF must sit inside Config, and Config directly under the root, to match the path
            // xml["SATCFG"]["Config"]["NF"] that ReadXmlConfiguration reads.
            SATConfig.AppendChild(SATNF);
            SATConfig.AppendChild(SATElemento6);
            SATCFG.AppendChild(SATElemento4);
            // Config is appended to the root before SAT, so it comes first in the saved file.
            node.AppendChild(SATConfig);
            node.AppendChild(SATCFG);

            xml.AppendChild(node);
            // The file is written as built; the document holds no XML declaration node.
            xml.Save(caminhoArquivo);
        }
        #endregion
    }
}
