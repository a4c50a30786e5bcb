// Stand-in for the ACBr fiscal printer component (ACBrECF). There is no printer: its memory is
// kept in a text file beside the program (ACBrDevice.ArquivoDoDispositivo, e.g. ECF_COM1.txt for
// port COM1, or the port itself when it names a file). The file holds the counters (COO, CRO, CRZ,
// CCF, GNF, GRG, CDC), the grand total, the day's totalizers, the payment forms, the open
// document, the Reducoes Z (the fiscal memory, read by LMFC/LMFS/Cotepe/MF) and every printed
// document line (the MFD journal, read by the MFD mirror). It is rewritten after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ACBrFramework.AAC;

namespace ACBrFramework.ECF
{
    public enum ModeloECF { Nenhum, Bematech, Daruma, Sweda, SwedaSTX, Schalter, Mecaf, Yanco, DataRegis, Urano, Cash, Quattro, FiscNET, Epson, NCR, EscECF, ECFVirtual, LaserA4, Elgin }

    public enum EstadoECF { Livre, Venda, Pagamento, Relatorio, RequerZ, NaoFiscal }

    public class FormaPagamento
    {
        public string Indice { get; set; }
        public string Descricao { get; set; }
    }

    /// <summary>
    /// Totalizador de uma alíquota. É uma interface porque a taxa tem o mesmo nome do tipo.
    /// </summary>
    public interface Aliquota
    {
        string Indice { get; }
        string Tipo { get; }
        decimal Aliquota { get; }
        decimal Total { get; }
    }

    class TotalAliquota : Aliquota
    {
        public string Indice { get; set; }
        public string Tipo { get; set; }
        public decimal Taxa;
        decimal Aliquota.Aliquota { get { return Taxa; } }
        public decimal Total { get; set; }
    }

    public class RelatorioGerencialEventArgs : EventArgs { }
    public class AbreCupomEventArgs : EventArgs { }
    public class FechaCupomEventArgs : EventArgs { }

    public class ImpostoRodape
    {
        public decimal ValorAproximado { get; set; }
        public string Fonte { get; set; }
    }

    /// <summary>Dados impressos no rodapé do próximo cupom.</summary>
    public class RodapeCupom
    {
        public string MD5 { get; set; }
        public string Dav { get; set; }
        public string PreVenda { get; set; }
        public ImpostoRodape Imposto { get; } = new ImpostoRodape();
    }

    /// <summary>
    /// Totalizadores de um movimento: os do dia em aberto (ACBrECF.DadosReducaoZClass) ou os
    /// gravados numa Redução Z. Chaves: "VB" venda bruta, "TROCO", "OPNF", "F1", "I1", "N1",
    /// "FS1", "IS1", "NS1", "DT", "DS", "AT", "AS", "Can-T", "Can-S", "FPGnn" (forma nn) e
    /// "T1800"/"S0500" (tipo e alíquota x 100).
    /// </summary>
    public class DadosReducaoZClass
    {
        internal readonly Dictionary<string, decimal> Totais;
        readonly List<string> _Aliquotas;

        internal DadosReducaoZClass(Dictionary<string, decimal> totais, List<string> aliquotas, DateTime movimento, DateTime impressora, decimal gt, int gnf)
        {
            Totais = new Dictionary<string, decimal>(totais);
            _Aliquotas = aliquotas;
            DataDoMovimento = movimento;
            DataDaImpressora = impressora;
            ValorGrandeTotal = gt;
            GNF = gnf;
        }

        decimal V(string chave) { decimal v; return Totais.TryGetValue(chave, out v) ? v : 0m; }

        IEnumerable<Aliquota> Aliq(char tipo)
        {
            return _Aliquotas.Where(a => a[0] == tipo).Select(a => (Aliquota)new TotalAliquota
            {
                Indice = (_Aliquotas.IndexOf(a) + 1).ToString("00"),
                Tipo = tipo.ToString(),
                Taxa = decimal.Parse(a.Substring(1), CultureInfo.InvariantCulture) / 100m,
                Total = V(a)
            }).ToList();
        }

        public DateTime DataDoMovimento { get; private set; }
        public DateTime DataDaImpressora { get; private set; }
        public decimal ValorGrandeTotal { get; private set; }
        public int GNF { get; private set; }
        public decimal ValorVendaBruta { get { return V("VB"); } }
        public decimal VendaLiquida { get { return V("VB") - V("Can-T") - V("Can-S") - V("DT") - V("DS"); } }
        public decimal TotalTroco { get { return V("TROCO"); } }
        public decimal SubstituicaoTributariaICMS { get { return V("F1"); } }
        public decimal IsentoICMS { get { return V("I1"); } }
        public decimal NaoTributadoICMS { get { return V("N1"); } }
        public decimal SubstituicaoTributariaISSQN { get { return V("FS1"); } }
        public decimal IsentoISSQN { get { return V("IS1"); } }
        public decimal NaoTributadoISSQN { get { return V("NS1"); } }
        public decimal TotalOperacaoNaoFiscal { get { return V("OPNF"); } }
        public decimal DescontoICMS { get { return V("DT"); } }
        public decimal DescontoISSQN { get { return V("DS"); } }
        public decimal AcrescimoICMS { get { return V("AT"); } }
        public decimal AcrescimoISSQN { get { return V("AS"); } }
        public decimal CancelamentoICMS { get { return V("Can-T"); } }
        public decimal CancelamentoISSQN { get { return V("Can-S"); } }
        public IEnumerable<Aliquota> ICMS { get { return Aliq('T'); } }
        public IEnumerable<Aliquota> ISSQN { get { return Aliq('S'); } }

        /// <summary>Linhas de leitura (LX, Redução Z, LMFC).</summary>
        internal IEnumerable<string> Linhas()
        {
            yield return "VENDA BRUTA DIARIA: " + ValorVendaBruta.ToString("N2");
            yield return "VENDA LIQUIDA: " + VendaLiquida.ToString("N2");
            foreach (var t in Totais.OrderBy(t => t.Key, StringComparer.Ordinal))
                yield return t.Key.PadRight(8) + t.Value.ToString("N2").PadLeft(16);
        }
    }

    public class ACBrECF : IDisposable
    {
        class Item { public int Numero; public string Codigo, Descricao, Unidade, Totalizador; public decimal Quantidade, ValorUnitario, Desconto, Total; public bool Cancelado; }
        class Documento { public int COO; public DateTime Data; public string Tipo; public List<string> Linhas = new List<string>(); }
        class Reducao { public int CRZ, COO, CRO; public DadosReducaoZClass Dados; }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        string _Arquivo;
        string _NumSerie;
        int _COO, _CRO = 1, _CRZ, _CCF, _GNF, _GRG, _CDC;
        decimal _GT;
        DateTime? _Movimento;
        Dictionary<string, decimal> _Dia = new Dictionary<string, decimal>();
        List<string> _Aliquotas = new List<string>();
        List<FormaPagamento> _Formas = new List<FormaPagamento>();
        List<Reducao> _Reducoes = new List<Reducao>();
        List<Documento> _Documentos = new List<Documento>();
        // documento aberto: "" nenhum, "CF" cupom fiscal, "RG" relatório gerencial, "CC" vinculado
        string _Aberto = "";
        List<Item> _Itens = new List<Item>();
        List<KeyValuePair<string, decimal>> _Pagamentos = new List<KeyValuePair<string, decimal>>();
        decimal _DescAcres;
        bool _Pagando;
        string[] _Consumidor = new string[0];
        // último cupom fechado (pode ser cancelado): COO e valor líquido por totalizador
        int _UltimoCOO;
        Dictionary<string, decimal> _UltimoTotais = new Dictionary<string, decimal>();

        public ModeloECF Modelo { get; set; }
        public ACBrDevice Device { get; } = new ACBrDevice();
        public bool Ativo { get; private set; }
        public int LinhasEntreCupons { get; set; } = 7;
        public RodapeCupom InfoRodapeCupom { get; } = new RodapeCupom();

        /// <summary>Sem papel de verdade, nunca falta papel.</summary>
        public event EventHandler OnMsgPoucoPapel { add { } remove { } }
        public event EventHandler AntesCancelaCupom;
        public event EventHandler DepoisCancelaCupom;
        public event EventHandler DepoisSubTotalizaCupom;
        public event EventHandler<RelatorioGerencialEventArgs> AntesRelatorioGerencial;
        public event EventHandler<AbreCupomEventArgs> AntesAbreCupom;
        public event EventHandler<FechaCupomEventArgs> DepoisFechaCupom;

        #region Estado e contadores

        /// <summary>Abre a comunicação: carrega a memória do arquivo do equipamento.</summary>
        public void Ativar()
        {
            // No port is opened here. Ativar only clears _Arquivo so that Carregar reads the
            // memory file again. ACBr, by contrast, opens the configured port and talks to the
            // printer.
            _Arquivo = null;
            Carregar();
            Ativo = true;
            Device.Log("Ativar " + Modelo + " " + _Arquivo);
        }

        public void Desativar()
        {
            Ativo = false;
        }

        public void Dispose()
        {
            Desativar();
        }

        /// <summary>
        /// The timeOut argument is ignored here: this stub reports the printer online whenever
        /// Ativar has run, while ACBr checks that the printer answers within that time.
        /// </summary>
        public bool EmLinha(int timeOut)
        {
            return Ativo;
        }

        public EstadoECF Estado
        {
            get
            {
                Carregar();
                if (_Aberto == "CF")
                    return _Pagando ? EstadoECF.Pagamento : EstadoECF.Venda;
                if (_Aberto != "")
                    return EstadoECF.Relatorio;
                if (_Movimento.HasValue && _Movimento.Value < DataHora.Date)
                    return EstadoECF.RequerZ;
                return EstadoECF.Livre;
            }
        }

        /// <summary>
        /// This stub returns the computer's clock, while ACBr reads the fiscal printer's own clock.
        /// So Estado's RequerZ check and every document timestamp here follow the PC's date.
        /// </summary>
        public DateTime DataHora { get { return DateTime.Now; } }
        public string NumSerie { get { Carregar(); return _NumSerie; } }
        public string NumSerieMFD { get { return NumSerie; } }
        /// <summary>
        /// The printer number is fixed at "001" in this stub, while ACBr reads it from the printer.
        /// </summary>
        public string NumECF { get { return "001"; } }
        public string NumCOO { get { Carregar(); return _COO.ToString("000000"); } }
        public string NumCRZ { get { Carregar(); return _CRZ.ToString("0000"); } }
        public string NumCRO { get { Carregar(); return _CRO.ToString("0000"); } }
        public string NumGNF { get { Carregar(); return _GNF.ToString("000000"); } }
        public string NumGRG { get { Carregar(); return _GRG.ToString("000000"); } }
        public string NumCDC { get { Carregar(); return _CDC.ToString("0000"); } }
        public decimal GrandeTotal { get { Carregar(); return _GT; } }
        public decimal TotalNaoFiscal { get { return DadosReducaoZClass.TotalOperacaoNaoFiscal; } }
        public IEnumerable<FormaPagamento> FormasPagamento { get { Carregar(); return _Formas.ToList(); } }

        public DadosReducaoZClass DadosReducaoZClass
        {
            get
            {
                Carregar();
                return new DadosReducaoZClass(_Dia, _Aliquotas, _Movimento ?? DataHora.Date, DataHora, _GT, _GNF);
            }
        }

        /// <summary>Os dados da Redução Z do movimento em aberto, em texto.</summary>
        public string DadosReducaoZ
        {
            get { return string.Join(Environment.NewLine, Identificacao().Concat(DadosReducaoZClass.Linhas())); }
        }

        #endregion

        #region Cupom fiscal

        /// <summary>
        /// Abre o cupom; consumidorNoRodape imprime os dados do consumidor no fim do cupom.
        /// </summary>
        public void AbreCupom(string cpf, string nome, string endereco, bool consumidorNoRodape)
        {
            Exige("", "AbreCupom");
            if (Estado == EstadoECF.RequerZ)
                throw new Exception("ECF: Redução Z pendente.");
            AntesAbreCupom?.Invoke(this, new AbreCupomEventArgs());

            string[] consumidor = new[] { "CPF/CNPJ consumidor: " + cpf, "Nome: " + nome, "Endereco: " + endereco }.Where(l => !l.EndsWith(": ")).ToArray();
            Documento d = Imprimir("CF", "CUPOM FISCAL");
            if (!consumidorNoRodape)
                d.Linhas.AddRange(consumidor);
            _Consumidor = consumidorNoRodape ? consumidor : new string[0];
            d.Linhas.Add("ITEM CODIGO DESCRICAO QTD UN VL UNIT ST VL ITEM");
            _Aberto = "CF";
            _Itens.Clear();
            _Pagamentos.Clear();
            _DescAcres = 0m;
            _Pagando = false;
            Movimentar();
            Salvar();
        }

        /// <summary>
        /// Vende um item. aliquota: "18", "T18,00" ou "S5" (ICMS/ISSQN com taxa), ou F, I, N, FS, IS,
        /// NS (substituição, isento, não tributado). Devolve o número do item no cupom.
        /// </summary>
        public int VendeItem(string codigo, string descricao, string aliquota, decimal quantidade, decimal valorUnitario, decimal desconto, string unidade)
        {
            Exige("CF", "VendeItem");
            if (_Pagando)
                throw new Exception("ECF: cupom já subtotalizado.");
            if (quantidade <= 0 || valorUnitario < 0)
                throw new Exception("ECF: quantidade ou valor inválido.");

            decimal bruto = Math.Round(quantidade * valorUnitario, 2);
            Item it = new Item
            {
                Numero = _Itens.Count + 1, Codigo = codigo, Descricao = descricao, Unidade = unidade,
                Totalizador = Totalizador(aliquota), Quantidade = quantidade, ValorUnitario = valorUnitario,
                Desconto = desconto, Total = bruto - desconto
            };
            _Itens.Add(it);
            Somar(it.Totalizador, it.Total);
            Somar("VB", bruto);
            _GT += bruto;
            if (desconto > 0)
                Somar(Iss(it.Totalizador) ? "DS" : "DT", desconto);

            Documento d = _Documentos.Last();
            d.Linhas.Add(string.Format(Inv, "{0:000} {1} {2}", it.Numero, codigo, descricao));
            d.Linhas.Add(string.Format(Inv, "    {0:0.###} {1} X {2:0.00} {3} {4,12:0.00}", quantidade, unidade, valorUnitario, it.Totalizador, bruto));
            if (desconto > 0)
                d.Linhas.Add(string.Format(Inv, "    desconto item {0:000} {1,12:0.00}", it.Numero, -desconto));
            Salvar();
            return it.Numero;
        }

        public void CancelaItemVendido(int numeroItem)
        {
            Exige("CF", "CancelaItemVendido " + numeroItem);
            Item it = _Itens.FirstOrDefault(i => i.Numero == numeroItem && !i.Cancelado);
            if (it == null || _Pagando)
                throw new Exception("ECF: item " + numeroItem + " não pode ser cancelado.");
            it.Cancelado = true;
            Somar(it.Totalizador, -it.Total);
            Somar(Iss(it.Totalizador) ? "Can-S" : "Can-T", it.Total);
            _Documentos.Last().Linhas.Add(string.Format(Inv, "CANCELAMENTO ITEM {0:000} {1,12:0.00}", it.Numero, -it.Total));
            Salvar();
        }

        /// <summary>valor negativo é desconto, positivo acréscimo sobre o subtotal.</summary>
        public void SubtotalizaCupom(decimal valor, string mensagem)
        {
            Exige("CF", "SubtotalizaCupom " + valor.ToString(Inv));
            if (_Pagando)
                throw new Exception("ECF: cupom já subtotalizado.");
            bool iss = _Itens.Any(i => !i.Cancelado) && _Itens.Where(i => !i.Cancelado).All(i => Iss(i.Totalizador));
            if (valor != 0)
                Somar(valor < 0 ? (iss ? "DS" : "DT") : (iss ? "AS" : "AT"), Math.Abs(valor));
            _DescAcres = valor;
            _Pagando = true;

            Documento d = _Documentos.Last();
            d.Linhas.Add(string.Format(Inv, "SUBTOTAL {0,20:0.00}", SubtotalItens()));
            if (valor != 0)
                d.Linhas.Add(string.Format(Inv, "{0} {1,20:0.00}", valor < 0 ? "DESCONTO" : "ACRESCIMO", valor));
            if (!string.IsNullOrEmpty(mensagem))
                d.Linhas.Add(mensagem);
            Salvar();
            DepoisSubTotalizaCupom?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The imprimeVinculado argument is ignored in this stub. ACBr passes it on to the printer
        /// so that a linked voucher can follow the payment.
        /// </summary>
        public void EfetuaPagamento(string indice, decimal valor, string observacao, bool imprimeVinculado)
        {
            if (_Aberto == "CF" && !_Pagando)
                SubtotalizaCupom(0m, "");
            Exige("CF", "EfetuaPagamento " + indice + " " + valor.ToString(Inv));
            FormaPagamento forma = Forma(indice);
            if (valor <= 0 || Pago() >= Total())
                throw new Exception("ECF: pagamento não aceito.");
            _Pagamentos.Add(new KeyValuePair<string, decimal>(forma.Indice, valor));
            Somar("FPG" + forma.Indice, valor);

            Documento d = _Documentos.Last();
            d.Linhas.Add(string.Format(Inv, "{0,-20} {1,12:0.00}", forma.Descricao, valor));
            if (!string.IsNullOrEmpty(observacao))
                d.Linhas.Add(observacao);
            Salvar();
        }

        public void FechaCupom(string observacao)
        {
            Exige("CF", "FechaCupom");
            decimal total = Total(), pago = Pago();
            if (!_Pagando || pago < total)
                throw new Exception("ECF: pagamento não efetuado.");
            if (pago > total)
                Somar("TROCO", pago - total);

            Documento d = _Documentos.Last();
            d.Linhas.Add(string.Format(Inv, "TOTAL R$ {0,20:0.00}", total));
            d.Linhas.Add(string.Format(Inv, "TROCO R$ {0,20:0.00}", pago - total));
            if (!string.IsNullOrEmpty(observacao))
                d.Linhas.Add(observacao);
            d.Linhas.AddRange(_Consumidor);
            if (!string.IsNullOrEmpty(InfoRodapeCupom.MD5))
                d.Linhas.Add("MD5: " + InfoRodapeCupom.MD5);
            if (!string.IsNullOrEmpty(InfoRodapeCupom.Dav))
                d.Linhas.Add("DAV: " + InfoRodapeCupom.Dav);
            if (!string.IsNullOrEmpty(InfoRodapeCupom.PreVenda))
                d.Linhas.Add("PV: " + InfoRodapeCupom.PreVenda);
            if (InfoRodapeCupom.Imposto.ValorAproximado > 0)
                d.Linhas.Add(string.Format(Inv, "Trib aprox R$ {0:0.00} Fonte: {1}", InfoRodapeCupom.Imposto.ValorAproximado, InfoRodapeCupom.Imposto.Fonte));
            InfoRodapeCupom.Dav = InfoRodapeCupom.PreVenda = null;

            _UltimoCOO = d.COO;
            _UltimoTotais = _Itens.Where(i => !i.Cancelado).GroupBy(i => i.Totalizador).ToDictionary(g => g.Key, g => g.Sum(i => i.Total));
            _Aberto = "";
            _Consumidor = new string[0];
            Salvar();
            DepoisFechaCupom?.Invoke(this, new FechaCupomEventArgs());
        }

        /// <summary>Cancela o cupom aberto ou, sem cupom aberto, o último cupom fechado.</summary>
        public void CancelaCupom()
        {
            Comando("CancelaCupom");
            if (_Aberto != "CF" && (_Aberto != "" || _UltimoCOO == 0))
                throw new Exception("ECF: não há cupom a cancelar.");
            AntesCancelaCupom?.Invoke(this, EventArgs.Empty);

            Dictionary<string, decimal> valores;
            if (_Aberto == "CF")
            {
                valores = _Itens.Where(i => !i.Cancelado).GroupBy(i => i.Totalizador).ToDictionary(g => g.Key, g => g.Sum(i => i.Total));
                _Documentos.Last().Linhas.Add("*** CUPOM CANCELADO ***");
                _Aberto = "";
            }
            else
            {
                valores = _UltimoTotais;
                Imprimir("CX", "CANCELAMENTO DE CUPOM", "COO do cupom cancelado: " + _UltimoCOO.ToString("000000"),
                    string.Format(Inv, "VALOR CANCELADO R$ {0:0.00}", valores.Values.Sum()));
            }
            foreach (var v in valores)
            {
                Somar(v.Key, -v.Value);
                Somar(Iss(v.Key) ? "Can-S" : "Can-T", v.Value);
            }
            _UltimoCOO = 0;
            _UltimoTotais = new Dictionary<string, decimal>();
            Salvar();
            DepoisCancelaCupom?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Não fiscais e relatórios

        /// <summary>
        /// The indiceBMP argument is ignored here. ACBr passes it to the printer.
        /// </summary>
        public void Suprimento(decimal valor, string observacao, string descricaoCNF, string descricaoFPG, int indiceBMP)
        {
            Exige("", "Suprimento " + valor.ToString(Inv));
            if (valor <= 0)
                throw new Exception("ECF: valor de suprimento inválido.");
            Imprimir("CN", "COMPROVANTE NAO FISCAL", string.Format(Inv, "{0,-20} {1,12:0.00}", descricaoCNF, valor),
                string.Format(Inv, "{0,-20} {1,12:0.00}", descricaoFPG, valor), observacao ?? "");
            Somar("OPNF", valor);
            Movimentar();
            Salvar();
        }

        public void LeituraX()
        {
            Exige("", "LeituraX");
            Imprimir("LX", new[] { "LEITURA X" }.Concat(Identificacao()).Concat(DadosReducaoZClass.Linhas()).ToArray());
            Salvar();
        }

        /// <summary>Fecha o movimento: grava a redução na memória fiscal e zera o dia.</summary>
        public void ReducaoZ()
        {
            Comando("ReducaoZ");
            if (_Aberto == "CF")
                CancelaCupom();
            FechaRelatorio();

            DadosReducaoZClass dados = DadosReducaoZClass;
            Documento d = Imprimir("RZ", "REDUCAO Z", "MOVIMENTO DO DIA " + dados.DataDoMovimento.ToString("dd/MM/yyyy"));
            d.Linhas.AddRange(Identificacao());
            d.Linhas.AddRange(dados.Linhas());
            _Reducoes.Add(new Reducao { CRZ = _CRZ, COO = _COO, CRO = _CRO, Dados = dados });
            _Dia.Clear();
            _Movimento = null;
            _UltimoCOO = 0;
            Salvar();
        }

        public void AbreRelatorioGerencial(int indice)
        {
            Exige("", "AbreRelatorioGerencial " + indice);
            AntesRelatorioGerencial?.Invoke(this, new RelatorioGerencialEventArgs());
            Imprimir("RG", "RELATORIO GERENCIAL" + (indice > 0 ? " " + indice : ""));
            _Aberto = "RG";
            Salvar();
        }

        public void LinhaRelatorioGerencial(string linha, int indiceBMP)
        {
            Exige("RG", "LinhaRelatorioGerencial");
            _Documentos.Last().Linhas.AddRange((linha ?? "").Replace("\r", "").Split('\n'));
            Salvar();
        }

        /// <summary>Fecha o relatório gerencial ou o comprovante vinculado aberto.</summary>
        public void FechaRelatorio()
        {
            Comando("FechaRelatorio");
            if (_Aberto == "RG" || _Aberto == "CC")
            {
                _Aberto = "";
                Salvar();
            }
        }

        public void AbreCupomVinculado(string coo, string codFormaPagamento, decimal valor)
        {
            Exige("", "AbreCupomVinculado " + coo);
            FormaPagamento forma = Forma(codFormaPagamento);
            Imprimir("CC", "COMPROVANTE CREDITO OU DEBITO", "COO do cupom: " + coo,
                string.Format(Inv, "{0,-20} {1,12:0.00}", forma.Descricao, valor));
            _Aberto = "CC";
            Salvar();
        }

        public void LinhaCupomVinculado(string linha)
        {
            Exige("CC", "LinhaCupomVinculado");
            _Documentos.Last().Linhas.AddRange((linha ?? "").Replace("\r", "").Split('\n'));
            Salvar();
        }

        /// <summary>
        /// This stub only logs the command and prints nothing. ACBr advances the paper by the given
        /// number of lines.
        /// </summary>
        public void PulaLinhas(int linhas)
        {
            Comando("PulaLinhas " + linhas);
        }

        /// <summary>
        /// This stub only logs the command and ignores parcial. ACBr sends a partial or full cut to
        /// the printer.
        /// </summary>
        public void CortaPapel(bool parcial)
        {
            Comando("CortaPapel");
        }

        #endregion

        #region Memória fiscal e MFD (PAF-ECF)

        IEnumerable<Reducao> Reducoes(DateTime ini, DateTime fim)
        {
            Carregar();
            return _Reducoes.Where(r => r.Dados.DataDoMovimento.Date >= ini.Date && r.Dados.DataDoMovimento.Date <= fim.Date).ToList();
        }

        IEnumerable<Reducao> Reducoes(int crzIni, int crzFim)
        {
            Carregar();
            return _Reducoes.Where(r => r.CRZ >= crzIni && r.CRZ <= crzFim).ToList();
        }

        string[] LMF(IEnumerable<Reducao> reducoes, bool completa)
        {
            var linhas = new List<string> { completa ? "LEITURA DA MEMORIA FISCAL COMPLETA" : "LEITURA DA MEMORIA FISCAL SIMPLIFICADA" };
            linhas.AddRange(Identificacao());
            foreach (Reducao r in reducoes)
            {
                linhas.Add(string.Format(Inv, "CRZ {0:0000} COO {1:000000} CRO {2:0000} MOVIMENTO {3:dd/MM/yyyy} EMISSAO {4:dd/MM/yyyy HH:mm:ss}", r.CRZ, r.COO, r.CRO, r.Dados.DataDoMovimento, r.Dados.DataDaImpressora));
                linhas.Add("GT: " + r.Dados.ValorGrandeTotal.ToString("N2"));
                linhas.AddRange(completa ? r.Dados.Linhas() : r.Dados.Linhas().Take(1));
            }
            linhas.Add("TOTAL VENDA BRUTA DO PERIODO: " + reducoes.Sum(r => r.Dados.ValorVendaBruta).ToString("N2"));
            return linhas.ToArray();
        }

        void ImprimirLeitura(string[] linhas, string comando)
        {
            Exige("", comando);
            Imprimir("MF", linhas);
            Salvar();
        }

        /// <summary>
        /// This stub writes the lines it built as Latin-1 text. ACBr builds these mirror files from
        /// the data held in the printer's own memory.
        /// </summary>
        void Espelho(string[] linhas, string arquivo)
        {
            File.WriteAllLines(arquivo, linhas, Latin1);
        }

        public void PafMF_LMFC_Impressao(DateTime dataInicial, DateTime dataFinal) { ImprimirLeitura(LMF(Reducoes(dataInicial, dataFinal), true), "LMFC"); }
        public void PafMF_LMFC_Impressao(int crzInicial, int crzFinal) { ImprimirLeitura(LMF(Reducoes(crzInicial, crzFinal), true), "LMFC"); }
        public void PafMF_LMFC_Espelho(DateTime dataInicial, DateTime dataFinal, string arquivo) { Espelho(LMF(Reducoes(dataInicial, dataFinal), true), arquivo); }
        public void PafMF_LMFC_Espelho(int crzInicial, int crzFinal, string arquivo) { Espelho(LMF(Reducoes(crzInicial, crzFinal), true), arquivo); }
        public void PafMF_LMFS_Impressao(DateTime dataInicial, DateTime dataFinal) { ImprimirLeitura(LMF(Reducoes(dataInicial, dataFinal), false), "LMFS"); }
        public void PafMF_LMFS_Impressao(int crzInicial, int crzFinal) { ImprimirLeitura(LMF(Reducoes(crzInicial, crzFinal), false), "LMFS"); }
        public void PafMF_LMFS_Espelho(DateTime dataInicial, DateTime dataFinal, string arquivo) { Espelho(LMF(Reducoes(dataInicial, dataFinal), false), arquivo); }
        public void PafMF_LMFS_Espelho(int crzInicial, int crzFinal, string arquivo) { Espelho(LMF(Reducoes(crzInicial, crzFinal), false), arquivo); }

        /// <summary>Espelho da MFD: os documentos emitidos no período, linha a linha.</summary>
        public void PafMF_MFD_Espelho(DateTime dataInicial, DateTime dataFinal, string arquivo)
        {
            Carregar();
            EspelhoMFD(_Documentos.Where(d => d.Data.Date >= dataInicial.Date && d.Data.Date <= dataFinal.Date), arquivo);
        }

        public void PafMF_MFD_Espelho(int cooInicial, int cooFinal, string arquivo)
        {
            Carregar();
            EspelhoMFD(_Documentos.Where(d => d.COO >= cooInicial && d.COO <= cooFinal), arquivo);
        }

        void EspelhoMFD(IEnumerable<Documento> documentos, string arquivo)
        {
            var linhas = new List<string> { "ESPELHO DA MEMORIA DE FITA DETALHE" };
            linhas.AddRange(Identificacao());
            foreach (Documento d in documentos)
            {
                linhas.Add(new string('-', 48));
                linhas.AddRange(d.Linhas);
            }
            Espelho(linhas.ToArray(), arquivo);
        }

        /// <summary>
        /// Arquivo da memória fiscal em registros de largura fixa: E01 identificação do ECF, E12 por
        /// redução (CRZ, COO, CRO, movimento, emissão, venda bruta, GT) e E13 por totalizador.
        /// </summary>
        void Cotepe1704(List<Reducao> reducoes, string arquivo)
        {
            var linhas = new List<string>();
            linhas.Add("E01" + NumSerie.PadRight(20) + "ECF-IF ".PadRight(7) + Modelo.ToString().PadRight(20) + NumECF
                + (reducoes.Count > 0 ? reducoes.First().CRZ : 0).ToString("000000") + (reducoes.Count > 0 ? reducoes.Last().CRZ : 0).ToString("000000"));
            foreach (Reducao r in reducoes)
            {
                linhas.Add("E12" + NumSerie.PadRight(20) + r.CRZ.ToString("000000") + r.COO.ToString("000000000") + r.CRO.ToString("000000")
                    + r.Dados.DataDoMovimento.ToString("yyyyMMdd") + r.Dados.DataDaImpressora.ToString("yyyyMMddHHmmss")
                    + Centavos(r.Dados.ValorVendaBruta, 14) + Centavos(r.Dados.ValorGrandeTotal, 18));
                foreach (var t in r.Dados.Totais.OrderBy(t => t.Key, StringComparer.Ordinal))
                    linhas.Add("E13" + NumSerie.PadRight(20) + r.CRZ.ToString("000000") + t.Key.PadRight(7) + Centavos(t.Value, 13));
            }
            Espelho(linhas.ToArray(), arquivo);
        }

        static string Centavos(decimal valor, int largura)
        {
            return Math.Round(valor * 100m).ToString("0", Inv).PadLeft(largura, '0');
        }

        public void PafMF_LMFC_Cotepe1704(int cooInicial, int cooFinal, string arquivo)
        {
            Carregar();
            Cotepe1704(_Reducoes.Where(r => r.COO >= cooInicial && r.COO <= cooFinal).ToList(), arquivo);
        }

        public void PafMF_LMFC_Cotepe1704(DateTime dataInicial, DateTime dataFinal, string arquivo)
        {
            Cotepe1704(Reducoes(dataInicial, dataFinal).ToList(), arquivo);
        }

        /// <summary>Cópia binária da memória fiscal: série e, por redução, contadores e totalizadores.</summary>
        public void ArquivoMF_DLL(string arquivo)
        {
            Carregar();
            // The layout written here is this stub's own BinaryWriter format: length-prefixed
            // strings, int counters, DateTime ticks and decimals. ACBr instead writes the binary
            // fiscal-memory file that it obtains from the printer.
            using (var w = new BinaryWriter(File.Create(arquivo), Latin1))
            {
                w.Write("MF");
                w.Write(_NumSerie);
                w.Write(_Reducoes.Count);
                foreach (Reducao r in _Reducoes)
                {
                    w.Write(r.CRZ);
                    w.Write(r.COO);
                    w.Write(r.CRO);
                    w.Write(r.Dados.DataDoMovimento.Ticks);
                    w.Write(r.Dados.DataDaImpressora.Ticks);
                    w.Write(r.Dados.ValorGrandeTotal);
                    w.Write(r.Dados.Totais.Count);
                    foreach (var t in r.Dados.Totais)
                    {
                        w.Write(t.Key);
                        w.Write(t.Value);
                    }
                }
            }
        }

        /// <summary>Relatório gerencial com a identificação do PAF-ECF (sem ela, só a do ECF).</summary>
        public void PafMF_RelIdentificacaoPafECF(IdentificacaoPAF identificacao, int indiceRelatorio)
        {
            AbreRelatorioGerencial(indiceRelatorio);
            Documento d = _Documentos.Last();
            d.Linhas.Add("IDENTIFICACAO DO PAF-ECF");
            if (identificacao != null)
            {
                d.Linhas.Add("Laudo: " + identificacao.NumeroLaudo);
                d.Linhas.Add("Empresa: " + identificacao.Empresa.CNPJ + " " + identificacao.Empresa.RazaoSocial);
                d.Linhas.Add(identificacao.Empresa.Endereco + " " + identificacao.Empresa.Cidade + " " + identificacao.Empresa.Uf + " " + identificacao.Empresa.Telefone);
                d.Linhas.Add("PAF-ECF: " + identificacao.Paf.Nome + " " + identificacao.Paf.Versao);
                d.Linhas.Add("Executavel: " + identificacao.Paf.NomeExecutavel + " MD5 " + identificacao.Paf.Md5Executavel);
                d.Linhas.Add("Versao ER: " + identificacao.VersaoER);
                foreach (AACECF e in identificacao.ECFsAutorizados)
                    d.Linhas.Add("ECF autorizado: " + e.NumeroSerie + " GT " + e.ValorGT.ToString("N2"));
            }
            d.Linhas.AddRange(Identificacao());
            FechaRelatorio();
        }

        /// <summary>Relatório gerencial com os parâmetros de configuração do PAF-ECF.</summary>
        public void PafMF_RelParametrosConfiguracao(ParametrosPAF parametros, int indiceRelatorio)
        {
            AbreRelatorioGerencial(indiceRelatorio);
            Documento d = _Documentos.Last();
            d.Linhas.Add("PARAMETROS DE CONFIGURACAO");
            if (parametros != null)
                foreach (var p in parametros.GetType().GetProperties())
                {
                    object v = p.GetValue(parametros, null);
                    d.Linhas.Add(p.Name + ": " + (v is bool ? ((bool)v ? "SIM" : "NAO") : Convert.ToString(v)));
                }
            FechaRelatorio();
        }

        #endregion

        #region Memória (arquivo do equipamento)

        IEnumerable<string> Identificacao()
        {
            Carregar();
            yield return "ECF " + Modelo + " SERIE " + _NumSerie + " ECF " + NumECF;
            yield return string.Format(Inv, "COO {0:000000} CRZ {1:0000} CRO {2:0000} CCF {3:000000} GNF {4:000000} GRG {5:000000} CDC {6:0000}", _COO, _CRZ, _CRO, _CCF, _GNF, _GRG, _CDC);
            yield return "GT: " + _GT.ToString("N2");
        }

        void Comando(string comando)
        {
            Carregar();
            if (!Ativo)
                throw new Exception("ECF não está ativo.");
            Device.Log(comando);
        }

        /// <summary>Exige o documento aberto ("" = nenhum).</summary>
        void Exige(string aberto, string comando)
        {
            Comando(comando);
            if (_Aberto != aberto)
                throw new Exception(aberto == "" ? "ECF: há um documento aberto." : "ECF: documento " + aberto + " não está aberto.");
        }

        Documento Imprimir(string tipo, params string[] linhas)
        {
            _COO++;
            switch (tipo)
            {
                case "CF": _CCF++; break;
                case "RZ": _CRZ++; break;
                case "CX": break;
                case "RG": _GRG++; _GNF++; break;
                case "CC": _CDC++; _GNF++; break;
                default: _GNF++; break;
            }
            Documento d = new Documento { COO = _COO, Data = DataHora, Tipo = tipo };
            d.Linhas.Add(string.Format(Inv, "{0:dd/MM/yyyy HH:mm:ss} COO:{1:000000}{2}", d.Data, _COO, tipo == "CF" ? " CCF:" + _CCF.ToString("000000") : ""));
            d.Linhas.AddRange(linhas);
            _Documentos.Add(d);
            return d;
        }

        void Movimentar()
        {
            if (!_Movimento.HasValue)
                _Movimento = DataHora.Date;
        }

        void Somar(string totalizador, decimal valor)
        {
            decimal v;
            _Dia.TryGetValue(totalizador, out v);
            _Dia[totalizador] = v + valor;
        }

        static bool Iss(string totalizador)
        {
            return totalizador[0] == 'S' || totalizador.EndsWith("S1");
        }

        string Totalizador(string aliquota)
        {
            string a = (aliquota ?? "").Trim().ToUpper().Replace(',', '.');
            if (a.Length > 0 && "FIN".IndexOf(a[0]) >= 0)
                return a[0] + (a.EndsWith("S") ? "S1" : "1");
            char tipo = 'T';
            if (a.StartsWith("T") || a.StartsWith("S"))
            {
                tipo = a[0];
                a = a.Substring(1);
            }
            decimal taxa;
            if (!decimal.TryParse(a, NumberStyles.Number, Inv, out taxa))
                throw new Exception("ECF: alíquota inválida: " + aliquota);
            string codigo = tipo + (taxa * 100m).ToString("0000", Inv);
            if (!_Aliquotas.Contains(codigo))
                _Aliquotas.Add(codigo);
            return codigo;
        }

        FormaPagamento Forma(string indice)
        {
            FormaPagamento f = _Formas.FirstOrDefault(x => x.Indice == indice);
            if (f == null)
                throw new Exception("ECF: forma de pagamento " + indice + " não programada.");
            return f;
        }

        decimal SubtotalItens() { return _Itens.Where(i => !i.Cancelado).Sum(i => i.Total); }
        decimal Total() { return SubtotalItens() + _DescAcres; }
        decimal Pago() { return _Pagamentos.Sum(p => p.Value); }

        static string Txt(decimal v) { return v.ToString(Inv); }
        static decimal Dec(string s) { return decimal.Parse(s, Inv); }
        static string Totais(Dictionary<string, decimal> t) { return string.Join(";", t.Select(x => x.Key + ":" + Txt(x.Value))); }
        static Dictionary<string, decimal> Totais(string s)
        {
            return s.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(':')).ToDictionary(x => x[0], x => Dec(x[1]));
        }

        /// <summary>Carrega a memória do arquivo; sem arquivo, cria um ECF novo e o grava.</summary>
        void Carregar()
        {
            if (_Arquivo != null)
                return;
            _Arquivo = ACBrDevice.ArquivoDoDispositivo(Device.Porta, "ECF");
            // Ativar lê de novo o arquivo: as listas voltam a ser só as dele.
            _Formas.Clear(); _Reducoes.Clear(); _Documentos.Clear(); _Itens.Clear(); _Pagamentos.Clear();
            if (!File.Exists(_Arquivo))
            {
                // The serial number is made up from the model and the current time when no memory
                // file exists. ACBr reads the serial number from the printer.
                _NumSerie = "ZB" + ((int)Modelo).ToString("00") + DateTime.Now.ToString("yyMMddHHmmss") + "0001";
                _Formas.AddRange(new[] { "Dinheiro", "Cheque", "Cartao" }.Select((x, i) => new FormaPagamento { Indice = (i + 1).ToString("00"), Descricao = x }));
                Salvar();
                return;
            }

            Documento doc = null;
            foreach (string linha in File.ReadAllLines(_Arquivo, Latin1))
            {
                int p = linha.IndexOf('=');
                if (p < 0)
                    continue;
                string chave = linha.Substring(0, p), valor = linha.Substring(p + 1);
                string[] c = valor.Split('|');
                switch (chave)
                {
                    case "NumSerie": _NumSerie = valor; break;
                    case "Contadores":
                        int[] n = c.Select(int.Parse).ToArray();
                        _COO = n[0]; _CRO = n[1]; _CRZ = n[2]; _CCF = n[3]; _GNF = n[4]; _GRG = n[5]; _CDC = n[6];
                        break;
                    case "GT": _GT = Dec(valor); break;
                    case "Movimento": _Movimento = valor == "" ? (DateTime?)null : DateTime.ParseExact(valor, "yyyyMMdd", Inv); break;
                    case "Dia": _Dia = Totais(valor); break;
                    case "Aliquotas": _Aliquotas = valor.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList(); break;
                    case "FPG": _Formas.Add(new FormaPagamento { Indice = c[0], Descricao = c[1] }); break;
                    case "Z":
                        _Reducoes.Add(new Reducao
                        {
                            CRZ = int.Parse(c[0]), COO = int.Parse(c[1]), CRO = int.Parse(c[2]),
                            Dados = new DadosReducaoZClass(Totais(c[7]), _Aliquotas, DateTime.ParseExact(c[4], "yyyyMMdd", Inv),
                                DateTime.ParseExact(c[5], "yyyyMMddHHmmss", Inv), Dec(c[6]), int.Parse(c[3]))
                        });
                        break;
                    case "Aberto": _Aberto = c[0]; _Pagando = c[1] == "1"; _DescAcres = Dec(c[2]); break;
                    case "Consumidor": _Consumidor = c.Where(x => x != "").ToArray(); break;
                    case "Item":
                        _Itens.Add(new Item
                        {
                            Numero = int.Parse(c[0]), Codigo = c[1], Descricao = c[2], Unidade = c[3], Totalizador = c[4],
                            Quantidade = Dec(c[5]), ValorUnitario = Dec(c[6]), Desconto = Dec(c[7]), Total = Dec(c[8]), Cancelado = c[9] == "1"
                        });
                        break;
                    case "Pagamento": _Pagamentos.Add(new KeyValuePair<string, decimal>(c[0], Dec(c[1]))); break;
                    case "Ultimo": _UltimoCOO = int.Parse(c[0]); _UltimoTotais = Totais(c[1]); break;
                    case "Doc":
                        doc = new Documento { COO = int.Parse(c[0]), Data = DateTime.ParseExact(c[1], "yyyyMMddHHmmss", Inv), Tipo = c[2] };
                        _Documentos.Add(doc);
                        break;
                    case "L": doc.Linhas.Add(valor); break;
                }
            }
        }

        void Salvar()
        {
            Func<string, string> s = x => (x ?? "").Replace("|", "/").Replace("\r", " ").Replace("\n", " ");
            var l = new List<string>
            {
                "# Memoria do ECF (stand-in): contadores, totalizadores, reducoes Z e fita detalhe",
                "NumSerie=" + _NumSerie,
                string.Join("|", "Contadores=" + _COO, _CRO, _CRZ, _CCF, _GNF, _GRG, _CDC),
                "GT=" + Txt(_GT),
                "Movimento=" + (_Movimento.HasValue ? _Movimento.Value.ToString("yyyyMMdd") : ""),
                "Dia=" + Totais(_Dia),
                "Aliquotas=" + string.Join(";", _Aliquotas)
            };
            l.AddRange(_Formas.Select(f => "FPG=" + f.Indice + "|" + s(f.Descricao)));
            l.AddRange(_Reducoes.Select(r => string.Join("|", "Z=" + r.CRZ, r.COO, r.CRO, r.Dados.GNF, r.Dados.DataDoMovimento.ToString("yyyyMMdd"),
                r.Dados.DataDaImpressora.ToString("yyyyMMddHHmmss"), Txt(r.Dados.ValorGrandeTotal), Totais(r.Dados.Totais))));
            l.Add("Aberto=" + _Aberto + "|" + (_Pagando ? "1" : "0") + "|" + Txt(_DescAcres));
            l.Add("Consumidor=" + string.Join("|", _Consumidor.Select(s)));
            if (_Aberto == "CF")
            {
                l.AddRange(_Itens.Select(i => string.Join("|", "Item=" + i.Numero, s(i.Codigo), s(i.Descricao), s(i.Unidade), i.Totalizador,
                    Txt(i.Quantidade), Txt(i.ValorUnitario), Txt(i.Desconto), Txt(i.Total), i.Cancelado ? "1" : "0")));
                l.AddRange(_Pagamentos.Select(p => "Pagamento=" + p.Key + "|" + Txt(p.Value)));
            }
            l.Add("Ultimo=" + _UltimoCOO + "|" + Totais(_UltimoTotais));
            foreach (Documento d in _Documentos)
            {
                l.Add(string.Join("|", "Doc=" + d.COO, d.Data.ToString("yyyyMMddHHmmss"), d.Tipo));
                l.AddRange(d.Linhas.Select(x => "L=" + x.Replace("\r", " ").Replace("\n", " ")));
            }
            File.WriteAllLines(_Arquivo, l, Latin1);
        }

        #endregion
    }
}
