/*
 * Models a sale with its items, payments, totals, tax amounts, fiscal document data and sync
 * flags, mapped for NHibernate through virtual properties. The constructor copies the current
 * movement, operator, emission type and sync flags from AppInfo, so AppInfo must be set up before
 * any sale is created. Sincronizar saves the sale through the current data session, by default on
 * a separate thread. CarregarVendasPendentes reads unsynchronized finalized sales from the local
 * database, and GerarCodigoRetaguarda builds a code from the sale's date, ECF series and Id.
 */
using System;
using System.Collections.Generic;
using zalviBex.Enums;
using System.Threading;
using System.Windows.Forms;
namespace zalviBex.Modelos
{
	public class Venda : ICloneable
	{
		public Venda()
		{
			this.Items = new List<VendaItem>();
			this.Pagamentos = new List<VendaPag>();
			this.Movimento = AppInfo.Movimento;
			// Any nonzero ExigirCupomFiscal marks a new sale as already synchronized (for example
			// 1 gives true), which keeps it out of CarregarVendasPendentes; zero leaves it
			// pending.
			this.Sincronizado = (AppInfo.Configuracoes.ExigirCupomFiscal != 0);
			this.TipoEmissao = AppInfo.Configuracoes.TipoEmissao;
			this.Operador = AppInfo.Funcionario;
			this.SincronizadoCancelamento = (AppInfo.Configuracoes.ExigirCupomFiscal != 0);
		}
		
		/// <summary>
		/// Properties are virtual so NHibernate can create lazy-loading proxies of this class.
		/// </summary>
		public virtual int Id { get; set; }
		public virtual Correntista Cliente { get; set; }
		public virtual Decimal ValorLiquido { get; set; }
		public virtual Decimal ValorBruto { get; set; }
		public virtual Decimal ValorPago { get; set; }
		public virtual Decimal Troco { get; set; }
		public virtual DateTime Data { get; set; }
		public virtual Movimento Movimento { get; set; }
		public virtual StatusVendaEnum Status { get; set; }
		public virtual IList<VendaItem> Items { get; set; }
		public virtual IList<VendaPag> Pagamentos { get; set; }

		public virtual Int32 SerieNFCe { get; set; }
		public virtual Int32 NumeroNFCe { get; set; }
		public virtual Decimal ValorProdutos { get; set; }
		public virtual Decimal ValorServicos { get; set; }
		public virtual Decimal ValorDesconto { get; set; }
		public virtual Decimal ValorAcrescimo { get; set; }
		public virtual Decimal BaseICMS { get; set; }
		public virtual Decimal BaseICMSST { get; set; }
		public virtual Decimal ValorICMS { get; set; }
		public virtual Decimal ValorICMSST { get; set; }
		public virtual Decimal BasePIS { get; set; }
		public virtual Decimal ValorPIS { get; set; }
		public virtual Decimal ValorPISST { get; set; }
		public virtual Decimal BaseCOFINS { get; set; }
		public virtual Decimal ValorCOFINS { get; set; }
		public virtual Decimal ValorCOFINSST { get; set; }
		public virtual String Protocolo { get; set; }
        public virtual String ProtocoloDataHora { get; set; }
        public virtual String Recibo { get; set; }
		public virtual String ChaveAcesso { get; set; }
		public virtual String RetornoWS { get; set; }
		public virtual String XML { get; set; }
		public virtual Int32 cStat { get; set; }
		public virtual Boolean Sincronizado { get; set; }
		public virtual Int32 TipoEmissao { get; set; }
		public virtual ModoTrabalhoFiscalEnum ModoTrabalhoFiscal { get; set; }
		public virtual Correntista Operador { get; set; }
		public virtual String ClienteCpf { get; set; }
		public virtual String ClienteNome { get; set; }
		public virtual String ClienteEndereco { get; set; }
		public virtual String ClienteNumero { get; set; }
		public virtual String ClienteBairro { get; set; }
		public virtual String ClienteUF { get; set; }
		public virtual Cidade ClienteCidade { get; set; }
		public virtual Int32 NumeroNFCeAnterior { get; set; }
		public virtual String ChaveAcessoAnterior { get; set; }
		public virtual Boolean RegistroAlterado { get; set; }
        public virtual String Hora { get; set; }
        public virtual Decimal ValorTributos { get; set; }
        public virtual String SerieECF { get; set; }
        public virtual String COO { get; set; }
		public virtual String CodigoRetaguarda { get; set; }
		public virtual String ProtocoloCancelamento { get; set; }
		public virtual String XMLCancelamento { get; set; }
		public virtual Boolean SincronizadoCancelamento { get; set; }
		/// <summary>
		/// Modelo do documento fiscal emitido (65 = NFC-e) e observação da venda.
		/// </summary>
		public virtual Int32 ModeloDocumento { get; set; }
		public virtual String ObservacaoVenda { get; set; }

		public virtual void Sincronizar(Boolean novaThread = true)
		{
			// With the default argument the caller returns at once and the save runs on its own
			// thread, so its outcome is not reported back to the caller; a failure there is logged.
			if (novaThread)
			{
                var t = new Thread(() =>
                {
                    // The recursive call with false runs the blocking save on the worker thread.
                    try { Sincronizar(false); }
                    catch (Exception ex) { AppInfo.Log.Error("Erro ao sincronizar a venda: " + ex); }
                });
				t.Start();
			}
			else
			{
				// Runs on the calling thread and blocks until the save returns; exceptions reach
				// the caller only on this path.
				Cybevia.Framework.oData.oDataSession.Current.Save(this);
            }
		}

		public static IList<Venda> CarregarVendasPendentes()
		{
            // A sale is returned only when both restrictions hold. The property names are given as
            // strings, so renaming Sincronizado or Status breaks this query only at run time.
            return AppInfo.ConexaoLocal
                .Factory.OpenSession()
                .CreateCriteria<Venda>()
                .Add(NHibernate.Criterion.Restrictions.Eq("Sincronizado", false))
                .Add(NHibernate.Criterion.Restrictions.Eq("Status", StatusVendaEnum.Finalizada))
                .List<Venda>();
		}

		public virtual Object Clone()
		{
			// Shallow copy: the clone shares the same Items and Pagamentos lists and referenced
			// objects, so changing a list through one instance changes it for the other.
			return this.MemberwiseClone();
		}

		public virtual void GerarCodigoRetaguarda()
		{
            // Data is copied into a local because a property cannot be passed by ref; anything the
            // call writes to dt does not reach this.Data.
            DateTime dt = this.Data;

            String preHash = Cripto.DESCripto.Cripto
            (
                ref dt,
                @"0g2kI49Es@i!98e1opO)help2jH(3_5fgfo9pi009_21#@!]Inq%ht457fg*i[pm!6i.upf$^&si#-me"
            );

            // Spaces are removed, so "AB 12" becomes "AB12"; a null SerieECF throws here.
            String preidPDV = this.SerieECF.Replace(" ", "");

            Int32 AUTOINC = this.Id;

            // The Id is padded to eight digits, so Id 42 gives "00000042"; an Id of 0 gives
            // "00000000", and longer Ids are not truncated.
            this.CodigoRetaguarda = preHash + preidPDV + AUTOINC.ToString().PadLeft(8, '0');
		}
   }
}
