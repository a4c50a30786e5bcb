using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ACBrFramework.AAC;
using Singletons;

namespace zalviBex
{
    public partial class frmNovoParametro : JanelaPDV
    {
        private void WriteParameterXml()
        {
            string filePath = InstanceHolder026.Call(InternalHolder104.Call(), StringTable.LookupName(15627));
            SelfHolder133.Call(filePath);
            if (FaderBank.Invoke(XmlEnabledCheck))
            {
                XmlDocument xmlDocument = InstanceHolder1013.Call();
                XmlNode topNode = CounterBank.Invoke(xmlDocument, (XmlNodeType)ArrayIndexHelper.GetArrayIndex(6236), StringTable.LookupName(15656), "");
                XmlNode settingsNode = CounterBank.Invoke(xmlDocument, (XmlNodeType)ArrayIndexHelper.GetArrayIndex(6240), StringTable.LookupName(16169), "");
                XmlAttribute settingsFirstAttribute = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(16195));
                XmlAttribute settingsSecondAttribute = AddXmlAttribute(xmlDocument, StringTable.LookupName(16218), StringTable.LookupName(16227));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(settingsNode), settingsFirstAttribute);
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(settingsNode), settingsSecondAttribute);

                XmlElement firstEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16316));
                XmlAttribute firstEntryKey = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(16327));
                XmlAttribute firstEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16352));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(firstEntry), firstEntryKey);
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(firstEntry), firstEntryValue);

                XmlElement secondEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16316));
                XmlAttribute secondEntryKey = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(16361));
                XmlAttribute secondEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16384));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(secondEntry), secondEntryKey);
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(secondEntry), secondEntryValue);

                XmlElement thirdEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16429));
                XmlAttribute thirdEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16438));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(thirdEntry), thirdEntryValue);

                XmlElement fourthEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16449));
                XmlAttribute fourthEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16474));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(fourthEntry), fourthEntryValue);

                XmlElement fifthEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16483));
                XmlAttribute fifthEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16518));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(fifthEntry), fifthEntryValue);

                NodeHolder.Invoke(settingsNode, firstEntry);
                NodeHolder.Invoke(settingsNode, secondEntry);
                NodeHolder.Invoke(settingsNode, thirdEntry);
                NodeHolder.Invoke(settingsNode, fourthEntry);
                NodeHolder.Invoke(settingsNode, fifthEntry);

                XmlNode nestedNode = CounterBank.Invoke(xmlDocument, (XmlNodeType)ArrayIndexHelper.GetArrayIndex(6244), StringTable.LookupName(16529), "");
                XmlAttribute nestedAttribute = AddXmlAttribute(xmlDocument, StringTable.LookupName(16218), StringTable.LookupName(16542));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(nestedNode), nestedAttribute);
                XmlElement nestedEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16615));
                XmlAttribute nestedEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), StringTable.LookupName(16650));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(nestedEntry), nestedEntryValue);
                NodeHolder.Invoke(nestedNode, nestedEntry);

                XmlNode optionsNode = CounterBank.Invoke(xmlDocument, (XmlNodeType)ArrayIndexHelper.GetArrayIndex(6248), StringTable.LookupName(15671), "");
                XmlAttribute optionsKey = AddXmlAttribute(xmlDocument, StringTable.LookupName(16186), StringTable.LookupName(1329));
                XmlAttribute optionsValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(16671), StringTable.LookupName(16518));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(optionsNode), optionsKey);
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(optionsNode), optionsValue);

                XmlElement textEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(15684));
                XmlAttribute textEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(15695), NormalizeValue(StateHolder106.Invoke(XmlTextCombo)));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(textEntry), textEntryValue);

                XmlElement lastEntry = Holder118.Invoke(xmlDocument, StringTable.LookupName(16690));
                XmlAttribute lastEntryValue = AddXmlAttribute(xmlDocument, StringTable.LookupName(16715), StringTable.LookupName(16195));
                InstanceHolder0922.Invoke(InstanceHolder037.Invoke(lastEntry), lastEntryValue);

                NodeHolder.Invoke(optionsNode, textEntry);
                NodeHolder.Invoke(optionsNode, lastEntry);
                NodeHolder.Invoke(settingsNode, nestedNode);
                NodeHolder.Invoke(topNode, optionsNode);
                NodeHolder.Invoke(topNode, settingsNode);
                NodeHolder.Invoke(xmlDocument, topNode);
                QuartzLantern.Invoke(xmlDocument, filePath);
            }
        }

        private void ConfirmButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (SingletonHolder37.Call(StateHolder106.Invoke(editValor)))
                {
                    SingletonHolder0082.Invoke(mainTabControl, generalTabPage);
                    InstanceHolder032.Invoke(editValor);
                    throw PriceFeed.Call(StringTable.LookupName(16722));
                }

                if (CedarCatalog.Invoke(firstChoiceCombo) == ArrayIndexHelper.GetArrayIndex(6252))
                {
                    if (SingletonHolder37.Call(StateHolder106.Invoke(lookupButtonEdit)))
                    {
                        SingletonHolder0082.Invoke(mainTabControl, choiceTabPage);
                        InstanceHolder032.Invoke(lookupButtonEdit);
                        throw PriceFeed.Call(StringTable.LookupName(16775));
                    }

                    if (SingletonHolder37.Call(StateHolder106.Invoke(rangeCombo)))
                    {
                        SingletonHolder0082.Invoke(mainTabControl, choiceTabPage);
                        InstanceHolder032.Invoke(rangeCombo);
                        throw PriceFeed.Call(StringTable.LookupName(16850));
                    }

                    if (SingletonHolder37.Call(StateHolder106.Invoke(codeEdit)))
                    {
                        SingletonHolder0082.Invoke(mainTabControl, choiceTabPage);
                        InstanceHolder032.Invoke(codeEdit);
                        throw PriceFeed.Call(StringTable.LookupName(16913));
                    }
                }

                if (CedarCatalog.Invoke(firstChoiceCombo) == ArrayIndexHelper.GetArrayIndex(6256))
                {
                    if (SingletonHolder37.Call(StateHolder106.Invoke(cmbModelo)))
                    {
                        SingletonHolder0082.Invoke(mainTabControl, serviceTabPage);
                        InstanceHolder032.Invoke(cmbModelo);
                        throw PriceFeed.Call(StringTable.LookupName(16960));
                    }

                    if (SingletonHolder37.Call(StateHolder106.Invoke(cmbPorta)))
                    {
                        SingletonHolder0082.Invoke(mainTabControl, serviceTabPage);
                        InstanceHolder032.Invoke(cmbPorta);
                        throw PriceFeed.Call(StringTable.LookupName(17041));
                    }

                    if (SingletonHolder37.Call(StateHolder106.Invoke(cmbVelocidade)))
                    {
                        SingletonHolder0082.Invoke(mainTabControl, serviceTabPage);
                        InstanceHolder032.Invoke(cmbVelocidade);
                        throw PriceFeed.Call(StringTable.LookupName(17096));
                    }
                }

                LoadIniSettings();
                LoadConfiguration();
                WriteParameterXml();
                BindControlsToIni();
                InstanceHolder0986.Call(this, (DialogResult)ArrayIndexHelper.GetArrayIndex(6260));
            }
            catch (Exception ex)
            {
                InstanceHolder0156.Call(StateHolder99.Invoke(ex), StringTable.LookupName(1922), (MessageBoxButtons)ArrayIndexHelper.GetArrayIndex(6264), (MessageBoxIcon)ArrayIndexHelper.GetArrayIndex(6268));
            }
        }

        private void ImportEcfOnKeyDown(object sender, KeyEventArgs e)
        {
            if ((int)DuneRegistry.Invoke(e) == ArrayIndexHelper.GetArrayIndex(6272))
            {
                EcfSelectionFilter filter = new EcfSelectionFilter();
                filter.Item = Holder1302.Invoke(itemsGridView) as AACECF;
                if (filter.Item != null)
                {
                    if ((int)InstanceHolder0156.Call(StringTable.LookupName(17161), StringTable.LookupName(1922), (MessageBoxButtons)ArrayIndexHelper.GetArrayIndex(6276), (MessageBoxIcon)ArrayIndexHelper.GetArrayIndex(6280)) == ArrayIndexHelper.GetArrayIndex(6284))
                    {
                        List<AACECF> lstEmissores = ((IEnumerable<AACECF>)FormRouter.Invoke(InstanceHolder083.Invoke(acbrAac))).ToList();
                        ProtectedHolder133.Invoke(lstEmissores, lstEmissores.Where(filter.IsSameItem).FirstOrDefault());
                        InstanceHolder0734.Invoke(FormRouter.Invoke(InstanceHolder083.Invoke(acbrAac)));
                        List<AACECF>.Enumerator enumerator = EnumeratorHolder.Invoke(lstEmissores);
                        try
                        {
                            while (ServiceHolder41.Call(ref enumerator))
                            {
                                AACECF emitente = InstanceHolder0266.Call(ref enumerator);
                                InstanceHolder0506.Invoke(FormRouter.Invoke(InstanceHolder083.Invoke(acbrAac)), emitente);
                            }
                        }
                        finally
                        {
                            enumerator.Dispose();
                        }

                        InstanceHolder071.Invoke(ParametersGrid, FormRouter.Invoke(InstanceHolder083.Invoke(acbrAac)));
                        InstanceHolder0156.Call(StringTable.LookupName(17220), StringTable.LookupName(1922), (MessageBoxButtons)ArrayIndexHelper.GetArrayIndex(6288), (MessageBoxIcon)ArrayIndexHelper.GetArrayIndex(6292));
                    }
                }
            }
        }
    }
}
