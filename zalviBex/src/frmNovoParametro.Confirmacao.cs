using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ACBrFramework.AAC;
using kEscritorio.Util;
using Singletons;

namespace zalviBex
{
    public partial class frmNovoParametro : JanelaPDV
    {
        /// <summary>
        /// Deletes the old file before checking XmlEnabledCheck, so saving with the box cleared
        /// removes a file written earlier. Saving with it checked rebuilds the whole file from
        /// scratch.
        /// </summary>
        private void WriteParameterXml()
        {
            string filePath = Path.Combine(UtilitarioAux.CaminhoAplicacao(), StringTable.LookupName(15627));
            if (File.Exists(filePath)) File.Delete(filePath);
            if (XmlEnabledCheck.Checked)
            {
                XmlDocument xmlDocument = new XmlDocument();
                XmlNode topNode = xmlDocument.CreateNode((XmlNodeType)ArrayIndexHelper.GetArrayIndex(6236), StringTable.LookupName(15656), "");
                XmlNode settingsNode = xmlDocument.CreateNode((XmlNodeType)ArrayIndexHelper.GetArrayIndex(6240), StringTable.LookupName(16169), "");
                // Attributes come back detached from AddXmlAttribute, so each one below must be
                // appended to its node or it is silently dropped from the output.
                XmlAttribute settingsFirstAttribute = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(16195));
                XmlAttribute settingsSecondAttribute = AddXmlAttribute(xmlDocument, StringTable.LookupName(16218), StringTable.LookupName(16227));
                settingsNode.Attributes.Append(settingsFirstAttribute);
                settingsNode.Attributes.Append(settingsSecondAttribute);

                // The entries under the settings node share one key-attribute name and one
                // value-attribute name. They differ only in the looked-up texts.
                XmlElement firstEntry = xmlDocument.CreateElement(StringTable.LookupName(16316));
                XmlAttribute firstEntryKey = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(16327));
                XmlAttribute firstEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16352));
                firstEntry.Attributes.Append(firstEntryKey);
                firstEntry.Attributes.Append(firstEntryValue);

                XmlElement secondEntry = xmlDocument.CreateElement(StringTable.LookupName(16316));
                XmlAttribute secondEntryKey = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(16361));
                XmlAttribute secondEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16384));
                secondEntry.Attributes.Append(secondEntryKey);
                secondEntry.Attributes.Append(secondEntryValue);

                XmlElement thirdEntry = xmlDocument.CreateElement(StringTable.LookupName(16429));
                XmlAttribute thirdEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16438));
                thirdEntry.Attributes.Append(thirdEntryValue);

                XmlElement fourthEntry = xmlDocument.CreateElement(StringTable.LookupName(16449));
                XmlAttribute fourthEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16474));
                fourthEntry.Attributes.Append(fourthEntryValue);

                XmlElement fifthEntry = xmlDocument.CreateElement(StringTable.LookupName(16483));
                XmlAttribute fifthEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16518));
                fifthEntry.Attributes.Append(fifthEntryValue);

                // Children are written in the order they are appended, so moving these calls
                // changes the element order in the file.
                settingsNode.AppendChild(firstEntry);
                settingsNode.AppendChild(secondEntry);
                settingsNode.AppendChild(thirdEntry);
                settingsNode.AppendChild(fourthEntry);
                settingsNode.AppendChild(fifthEntry);

                XmlNode nestedNode = xmlDocument.CreateNode((XmlNodeType)ArrayIndexHelper.GetArrayIndex(6244), StringTable.LookupName(16529), "");
                XmlAttribute nestedAttribute = AddXmlAttribute(xmlDocument, StringTable.LookupName(16218), StringTable.LookupName(16542));
                nestedNode.Attributes.Append(nestedAttribute);
                XmlElement nestedEntry = xmlDocument.CreateElement(StringTable.LookupName(16615));
                XmlAttribute nestedEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16650));
                nestedEntry.Attributes.Append(nestedEntryValue);
                nestedNode.AppendChild(nestedEntry);

                XmlNode optionsNode = xmlDocument.CreateNode((XmlNodeType)ArrayIndexHelper.GetArrayIndex(6248), StringTable.LookupName(15671), "");
                XmlAttribute optionsKey = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(1329));
                XmlAttribute optionsValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(16671), StringTable.LookupName(16518));
                optionsNode.Attributes.Append(optionsKey);
                optionsNode.Attributes.Append(optionsValue);

                XmlElement textEntry = xmlDocument.CreateElement(StringTable.LookupName(15684));
                // This is the only value taken from the form. A plain "S" or "N" is mapped by
                // NormalizeValue. Any other UF text, including an empty one when nothing is
                // chosen, is written as is.
                XmlAttribute textEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), NormalizeValue(cmbUF.Text));
                textEntry.Attributes.Append(textEntryValue);

                XmlElement lastEntry = xmlDocument.CreateElement(StringTable.LookupName(16690));
                XmlAttribute lastEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(16715), StringTable.LookupName(16195));
                lastEntry.Attributes.Append(lastEntryValue);

                optionsNode.AppendChild(textEntry);
                optionsNode.AppendChild(lastEntry);
                // Appended after the five entries, so nestedNode ends up as the last child of the
                // settings node.
                settingsNode.AppendChild(nestedNode);
                // optionsNode goes in before settingsNode, so it is the first child of the root.
                topNode.AppendChild(optionsNode);
                topNode.AppendChild(settingsNode);
                xmlDocument.AppendChild(topNode);
                // If Save throws, the old file is already gone and the exception reaches the catch
                // in ConfirmButtonClick.
                xmlDocument.Save(filePath);
            }
        }

        /// <summary>
        /// Validation failures and save errors both surface as exceptions caught below.
        /// DialogResult is then never set, so the dialog stays open with a message.
        /// </summary>
        private void ConfirmButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Each failed check first switches to the tab holding the field and focuses it.
                // The user then lands on the field the message names. Checks stop at the first
                // empty field.
                if (string.IsNullOrEmpty(editValor.Text))
                {
                    mainTabControl.SelectedTabPage = generalTabPage;
                    editValor.Focus();
                    throw new Exception(StringTable.LookupName(16722));
                }

                // Terminal fields are required only for this section index. Other sections skip
                // these checks.
                if (cmbSecao.SelectedIndex == ArrayIndexHelper.GetArrayIndex(6252))
                {
                    if (string.IsNullOrEmpty(edtCertificado.Text))
                    {
                        mainTabControl.SelectedTabPage = tabTerminal;
                        edtCertificado.Focus();
                        throw new Exception(StringTable.LookupName(16775));
                    }

                    if (string.IsNullOrEmpty(cmbAmbienteNFCe.Text))
                    {
                        mainTabControl.SelectedTabPage = tabTerminal;
                        cmbAmbienteNFCe.Focus();
                        throw new Exception(StringTable.LookupName(16850));
                    }

                    if (string.IsNullOrEmpty(txtSerieNFCe.Text))
                    {
                        mainTabControl.SelectedTabPage = tabTerminal;
                        txtSerieNFCe.Focus();
                        throw new Exception(StringTable.LookupName(16913));
                    }
                }

                // Printer fields are required only for this section index.
                if (cmbSecao.SelectedIndex == ArrayIndexHelper.GetArrayIndex(6256))
                {
                    if (string.IsNullOrEmpty(cmbModelo.Text))
                    {
                        mainTabControl.SelectedTabPage = tabImpressora;
                        cmbModelo.Focus();
                        throw new Exception(StringTable.LookupName(16960));
                    }

                    if (string.IsNullOrEmpty(cmbPorta.Text))
                    {
                        mainTabControl.SelectedTabPage = tabImpressora;
                        cmbPorta.Focus();
                        throw new Exception(StringTable.LookupName(17041));
                    }

                    if (string.IsNullOrEmpty(cmbVelocidade.Text))
                    {
                        mainTabControl.SelectedTabPage = tabImpressora;
                        cmbVelocidade.Focus();
                        throw new Exception(StringTable.LookupName(17096));
                    }
                }

                // The writes run in this order with no rollback. If one throws, the earlier ones
                // stay written and the later ones don't run. For example, the database can be
                // updated while the AAC file is not.
                GravarNFeMap();
                SalvarConfiguracao();
                WriteParameterXml();
                SalvarArquivoAAC();
                // Set last, so it is reached only after all four writes succeed. Setting it on a
                // modal form closes the form.
                this.DialogResult = (DialogResult)ArrayIndexHelper.GetArrayIndex(6260);
            }
            catch (Exception ex)
            {
                // ex.Message serves both the validation texts thrown above and errors raised by
                // the save steps.
                MessageBox.Show(ex.Message, StringTable.LookupName(1922), (MessageBoxButtons)ArrayIndexHelper.GetArrayIndex(6264), (MessageBoxIcon)ArrayIndexHelper.GetArrayIndex(6268));
            }
        }

        private void gvECFs_KeyDown(object sender, KeyEventArgs e)
        {
            if ((int)e.KeyCode == ArrayIndexHelper.GetArrayIndex(6272))
            {
                // The cast gives null when no row is focused or the row isn't an AACECF. In that
                // case the key does nothing.
                AACECF ecf = gvECFs.GetFocusedRow() as AACECF;
                if (ecf != null)
                {
                    if ((int)MessageBox.Show(StringTable.LookupName(17161), StringTable.LookupName(1922), (MessageBoxButtons)ArrayIndexHelper.GetArrayIndex(6276), (MessageBoxIcon)ArrayIndexHelper.GetArrayIndex(6280)) == ArrayIndexHelper.GetArrayIndex(6284))
                    {
                        List<AACECF> lstEmissores = acbrAac.IdentPAF.ECFsAutorizados.ToList();
                        // Matches by NumeroSerie and removes only the first match. With no match,
                        // FirstOrDefault gives null and List.Remove(null) removes nothing.
                        lstEmissores.Remove(lstEmissores.Where(c => c.NumeroSerie == ecf.NumeroSerie).FirstOrDefault());
                        // Clearing and refilling keeps the same ECFsAutorizados collection
                        // instance that acbrAac holds. This only changes memory; the list reaches
                        // disk only when SalvarArquivoAAC calls SalvarArquivo.
                        acbrAac.IdentPAF.ECFsAutorizados.Clear();
                        foreach (AACECF emitente in lstEmissores)
                            acbrAac.IdentPAF.ECFsAutorizados.Add(emitente);

                        grdECFs.DataSource = acbrAac.IdentPAF.ECFsAutorizados;
                        MessageBox.Show(StringTable.LookupName(17220), StringTable.LookupName(1922), (MessageBoxButtons)ArrayIndexHelper.GetArrayIndex(6288), (MessageBoxIcon)ArrayIndexHelper.GetArrayIndex(6292));
                    }
                }
            }
        }
    }
}
