// Stand-in for the ACBr TEF component (ACBrTEFD) and its card gateway. There is no card network:
// CRT approves every card payment of a positive value within the change limit, with an NSU and an
// authorisation code of its own, and keeps the response. ObtemComprovante then prints the receipt
// (customer and store copies) through the program's ECF commands: OnObtemComandaECFAbreVinculado,
// OnObtemComandaECFImprimeVia with the receipt text, OnObtemComandaECF (close) and
// OnDepoisConfirmarTransacoes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ACBrFramework.TEFD
{
    public enum TefTipo { gpNenhum, gpCliSiTef }
    public enum MetodoTEF { gpExeTEF }
    public enum TEFDInformacoes { infoMetodosDisponiveis }
    public enum PreDatado { AvistaPredatado }
    public enum AcaoUI { acaomsgSoMensagem, acaomsgSimNao }
    public enum ModalResult { mrOk, mrYes, mrNo }
    public enum OperacaoECF { opeAbreGerencial, opeCancelaCupom, opeFechaCupom, opeSubTotalizaCupom, opePulaLinhas, opeFechaGerencial, opeFechaVinculado }
    public enum InfoECF { ineSubTotal, ineEstadoECF, ineTotalAPagar }

    public class ExibeMensagemEventArgs : EventArgs
    {
        public AcaoUI TipoAcao { get; set; }
        public string MsgComOperador { get; set; }
        public ModalResult ModalResult { get; set; }
    }

    public class ComandaECFEventArgs : EventArgs
    {
        public OperacaoECF Operacao { get; set; }
        public bool EnviarComandoECFCNF { get; set; }
    }

    public class ComandaECFAbreVinculadoEventArgs : EventArgs
    {
        public string CodigoFormaPagto { get; set; }
        public decimal Vinculado { get; set; }
        public bool EnviarTransacaoGpExeTEF { get; set; }
    }

    public class ComandaECFImprimeViaEventArgs : EventArgs
    {
        public string TextoImpressao { get; set; }
        public bool ImprimirTextoHTML { get; set; }
    }

    public class InfoECFEventArgs : EventArgs
    {
        public InfoECF InfoECF { get; set; }
        public decimal? Valor { get; set; }
        public string RetornoECF { get; set; }
    }

    public class BloqueiaMouseTecladoEventArgs : EventArgs
    {
        public bool BloquearMouseTeclado { get; set; }
    }

    public class DepoisConfirmarTransacoesEventArgs : EventArgs { }
    public class TEFCliSiTefExibeMenuEventArgs : EventArgs { }
    public class TEFCliSiTefObtemCampoEventArgs : EventArgs { }

    /// <summary>Resposta de uma transação aprovada.</summary>
    public class Resp
    {
        internal string IndiceFPG;
        internal decimal Valor;
        internal List<string> Comprovante = new List<string>();
    }

    public class TEFCliSiTefPropriedades
    {
        public string TransacoesHabilitadas { get; set; }
        public string TransacoesHabilitadasPOS { get; set; }
        public string TransacoesHabilitadasADM { get; set; }
        public string DirSPool { get; set; }
        public bool TrataAPI { get; set; }
        public bool PermiteCampoCodigoEmbarque { get; set; }
        public bool PermiteCampoNsuOriginal { get; set; }
        public bool PermiteCampoDtHrOriginal { get; set; }
        public bool PermiteCampoCpfCnpjRef { get; set; }
        public bool PermiteCampoReservado { get; set; }
        /// <summary>A aprovação direta não mostra menus nem pede campos.</summary>
        public event EventHandler<TEFCliSiTefExibeMenuEventArgs> OnExibeMenu { add { } remove { } }
        public event EventHandler<TEFCliSiTefObtemCampoEventArgs> OnObtemCampo { add { } remove { } }
    }

    public class TEFCliSiTef
    {
        public TEFCliSiTefPropriedades Propriedades { get; } = new TEFCliSiTefPropriedades();
    }

    public static class ACBrUtils
    {
        /// <summary>Pasta do programa, sem a barra final.</summary>
        public static string GetDiretorioPrograma()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }
    }

    public class ACBrTEFD
    {
        readonly HashSet<TefTipo> _Inicializados = new HashSet<TefTipo>();
        readonly List<Resp> _Pendentes = new List<Resp>();
        decimal _ValorMaximoTroco;

        public TefTipo GPAtual { get; set; }
        public TEFCliSiTef CliSiTef { get; } = new TEFCliSiTef();
        public string DirSPool { get; } = System.IO.Path.Combine(ACBrUtils.GetDiretorioPrograma(), "TEF");
        public string Csd { get; set; }
        public bool MensagensPersonalizadas { get; set; }
        public PreDatado TrataTransacaoPreDatada { get; set; }
        public int TempoInatividadeTerminal { get; set; }
        public int EsperaSleep { get; set; }
        public bool DestacarViaClienteReduzida { get; set; }
        public bool ImprimirViaClienteSemConfirmacao { get; set; }
        public List<Resp> LastReceivedResp { get; } = new List<Resp>();

        public event EventHandler<ExibeMensagemEventArgs> OnExibeMensagem;
        public event EventHandler<ComandaECFEventArgs> OnObtemComandaECF;
        public event EventHandler<ComandaECFAbreVinculadoEventArgs> OnObtemComandaECFAbreVinculado;
        public event EventHandler<ComandaECFImprimeViaEventArgs> OnObtemComandaECFImprimeVia;
        public event EventHandler<InfoECFEventArgs> OnNecessitaECF;
        public event EventHandler<BloqueiaMouseTecladoEventArgs> OnBloqueiaMouseTeclado;
        public event EventHandler<DepoisConfirmarTransacoesEventArgs> OnDepoisConfirmarTransacoes;

        /// <summary>Troco máximo aceito num pagamento com cartão acima do subtotal.</summary>
        public void AlterarValorMaximoTroco(decimal valor)
        {
            _ValorMaximoTroco = valor;
        }

        /// <summary>Gerenciadores que este gateway atende, separados por vírgula.</summary>
        public string RetornaInformacao(MetodoTEF metodo, TEFDInformacoes informacao)
        {
            return string.Join(",", Enum.GetValues(typeof(TefTipo)).Cast<TefTipo>().Where(t => t != TefTipo.gpNenhum));
        }

        /// <summary>O primeiro gerenciador da lista de RetornaInformacao.</summary>
        public TefTipo AchaGPAtual(string disponiveis)
        {
            TefTipo gp;
            return Enum.TryParse((disponiveis ?? "").Split(',')[0], out gp) ? gp : TefTipo.gpNenhum;
        }

        public void Inicializar(TefTipo gp)
        {
            if (gp == TefTipo.gpNenhum)
                throw new Exception("TEF: gerenciador não informado.");
            _Inicializados.Add(gp);
        }

        ModalResult Mensagem(AcaoUI acao, string texto)
        {
            var e = new ExibeMensagemEventArgs { TipoAcao = acao, MsgComOperador = texto, ModalResult = ModalResult.mrOk };
            OnExibeMensagem?.Invoke(this, e);
            return e.ModalResult;
        }

        /// <summary>Pagamento com cartão (crédito/débito) do valor, na forma de pagamento indiceFPG do ECF.</summary>
        public bool CRT(decimal valor, string indiceFPG, string documentoVinculado, int moeda)
        {
            if (GPAtual == TefTipo.gpNenhum)
            {
                Mensagem(AcaoUI.acaomsgSoMensagem, "Nenhum gerenciador TEF selecionado.");
                return false;
            }
            if (!_Inicializados.Contains(GPAtual))
                Inicializar(GPAtual);

            var info = new InfoECFEventArgs { InfoECF = InfoECF.ineSubTotal };
            OnNecessitaECF?.Invoke(this, info);
            if (valor <= 0 || (info.Valor > 0 && valor - info.Valor.Value > _ValorMaximoTroco))
            {
                Mensagem(AcaoUI.acaomsgSoMensagem, "Valor inválido para a transação: " + valor.ToString("N2"));
                return false;
            }

            var bloqueio = new BloqueiaMouseTecladoEventArgs { BloquearMouseTeclado = true };
            OnBloqueiaMouseTeclado?.Invoke(this, bloqueio);
            DateTime agora = DateTime.Now;
            string nsu = agora.ToString("HHmmssfff"), autorizacao = new Random().Next(100000, 999999).ToString();
            Resp resp = new Resp { IndiceFPG = indiceFPG, Valor = valor };
            foreach (string via in new[] { "VIA CLIENTE", "VIA ESTABELECIMENTO" })
                resp.Comprovante.Add(string.Join("\n", "COMPROVANTE DE PAGAMENTO - CARTAO", via, "Gerenciador: " + GPAtual,
                    "Data: " + agora.ToString("dd/MM/yyyy HH:mm:ss"), "NSU: " + nsu + "  AUT: " + autorizacao,
                    "Documento: " + documentoVinculado, "VALOR: R$ " + valor.ToString("N2", new CultureInfo("pt-BR")), "TRANSACAO APROVADA"));
            LastReceivedResp.Add(resp);
            _Pendentes.Add(resp);
            bloqueio.BloquearMouseTeclado = false;
            OnBloqueiaMouseTeclado?.Invoke(this, bloqueio);
            return true;
        }

        /// <summary>Imprime os comprovantes das transações aprovadas e as confirma.</summary>
        public void ObtemComprovante()
        {
            foreach (Resp resp in _Pendentes)
            {
                OnObtemComandaECFAbreVinculado?.Invoke(this, new ComandaECFAbreVinculadoEventArgs { CodigoFormaPagto = resp.IndiceFPG, Vinculado = resp.Valor, EnviarTransacaoGpExeTEF = true });
                for (int i = 0; i < resp.Comprovante.Count; i++)
                {
                    if (i == 0 && !ImprimirViaClienteSemConfirmacao && Mensagem(AcaoUI.acaomsgSimNao, "Imprimir a via do cliente?") != ModalResult.mrYes)
                        continue;
                    OnObtemComandaECFImprimeVia?.Invoke(this, new ComandaECFImprimeViaEventArgs { TextoImpressao = resp.Comprovante[i], ImprimirTextoHTML = false });
                }
                OnObtemComandaECF?.Invoke(this, new ComandaECFEventArgs { Operacao = OperacaoECF.opeFechaVinculado, EnviarComandoECFCNF = true });
            }
            _Pendentes.Clear();
            OnDepoisConfirmarTransacoes?.Invoke(this, new DepoisConfirmarTransacoesEventArgs());
        }
    }
}
