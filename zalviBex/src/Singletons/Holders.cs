using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ACBrFramework.AAC;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using kEscritorio.Util;

namespace Singletons
{
    // Chamadas curtas que frmNovoParametro faz por meio destas classes, cada uma com uma só
    // operação do framework (arquivo, XML, controles, caixa de mensagem, lista de ECFs do AAC).

    public static class InternalHolder104 { public static string Call() { return UtilitarioAux.CaminhoAplicacao(); } }

    public static class InstanceHolder026 { public static string Call(string pasta, string arquivo) { return Path.Combine(pasta, arquivo); } }

    /// <summary>Apaga o arquivo, se existir, antes de ele ser gravado de novo.</summary>
    public static class SelfHolder133 { public static void Call(string arquivo) { if (File.Exists(arquivo)) File.Delete(arquivo); } }

    public static class FaderBank { public static bool Invoke(CheckEdit caixa) { return caixa.Checked; } }

    public static class InstanceHolder1013 { public static XmlDocument Call() { return new XmlDocument(); } }

    public static class CounterBank { public static XmlNode Invoke(XmlDocument documento, XmlNodeType tipo, string nome, string espacoNomes) { return documento.CreateNode(tipo, nome, espacoNomes); } }

    public static class InstanceHolder037 { public static XmlAttributeCollection Invoke(XmlNode no) { return no.Attributes; } }

    public static class InstanceHolder0922 { public static XmlAttribute Invoke(XmlAttributeCollection atributos, XmlAttribute atributo) { return atributos.Append(atributo); } }

    public static class Holder118 { public static XmlElement Invoke(XmlDocument documento, string nome) { return documento.CreateElement(nome); } }

    public static class NodeHolder { public static XmlNode Invoke(XmlNode pai, XmlNode filho) { return pai.AppendChild(filho); } }

    public static class QuartzLantern { public static void Invoke(XmlDocument documento, string arquivo) { documento.Save(arquivo); } }

    public static class StateHolder106 { public static string Invoke(Control controle) { return controle.Text; } }

    public static class SingletonHolder37 { public static bool Call(string texto) { return string.IsNullOrEmpty(texto); } }

    public static class SingletonHolder0082 { public static void Invoke(XtraTabControl abas, XtraTabPage aba) { abas.SelectedTabPage = aba; } }

    public static class InstanceHolder032 { public static bool Invoke(Control controle) { return controle.Focus(); } }

    public static class PriceFeed { public static Exception Call(string mensagem) { return new Exception(mensagem); } }

    public static class CedarCatalog { public static int Invoke(ComboBoxEdit lista) { return lista.SelectedIndex; } }

    public static class InstanceHolder0986 { public static void Call(Form janela, DialogResult resultado) { janela.DialogResult = resultado; } }

    public static class InstanceHolder0156
    {
        public static DialogResult Call(string texto, string titulo, MessageBoxButtons botoes, MessageBoxIcon icone) { return MessageBox.Show(texto, titulo, botoes, icone); }
    }

    public static class StateHolder99 { public static string Invoke(Exception erro) { return erro.Message; } }

    public static class DuneRegistry { public static Keys Invoke(KeyEventArgs e) { return e.KeyCode; } }

    public static class Holder1302 { public static object Invoke(GridView vista) { return vista.GetFocusedRow(); } }

    public static class InstanceHolder083 { public static IdentificacaoPAF Invoke(ACBrAAC aac) { return aac.IdentPAF; } }

    public static class FormRouter { public static List<AACECF> Invoke(IdentificacaoPAF identificacao) { return identificacao.ECFsAutorizados; } }

    public static class ProtectedHolder133 { public static bool Invoke(List<AACECF> lista, AACECF ecf) { return lista.Remove(ecf); } }

    public static class InstanceHolder0734 { public static void Invoke(List<AACECF> lista) { lista.Clear(); } }

    public static class EnumeratorHolder { public static List<AACECF>.Enumerator Invoke(List<AACECF> lista) { return lista.GetEnumerator(); } }

    public static class ServiceHolder41 { public static bool Call(ref List<AACECF>.Enumerator enumerador) { return enumerador.MoveNext(); } }

    public static class InstanceHolder0266 { public static AACECF Call(ref List<AACECF>.Enumerator enumerador) { return enumerador.Current; } }

    public static class InstanceHolder0506 { public static void Invoke(List<AACECF> lista, AACECF ecf) { lista.Add(ecf); } }

    public static class InstanceHolder071 { public static void Invoke(GridControl grade, object dados) { grade.DataSource = dados; } }
}
