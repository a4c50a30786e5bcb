/*
 * Holds one movement record: opening and optional closing date and time, opening value, status,
 * decimal totals and three child lists, and builds a text code and summaries from them. The
 * constructor creates empty lists so callers can add to them at once. GerarCodigoRetaguarda needs
 * Funcionario set first. Sincronizar passes the instance to MovimentoRepositorio.Sincronizar,
 * either inline or on a new thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zalviBex.Repositorio;
using System.Threading;

namespace zalviBex.Modelos
{
    public class Movimento: ICloneable
    {

        #region Contrutor

        public Movimento()
        {
            Titulos = new List<MovimentoTitulo>();
            Sangrias = new List<Sangria>();
            Suprimentos = new List<Suprimento>();
            // Both sync flags start true only when AppInfo.Mobile is true, and false otherwise.
            SincronizadoAbertura = (AppInfo.Mobile ? true : false);
            SincronizadoFechamento = (AppInfo.Mobile ? true : false);
        }

        #endregion

        #region Propriedades

        public virtual int Id { get; set; }
        public virtual Correntista Funcionario { get; set; }
        public virtual DateTime DataAbertura { get; set; }
        public virtual String HoraAbertura { get; set; }
        public virtual decimal ValorAbertura { get; set; }
        public virtual DateTime? DataFechamento { get; set; }
        public virtual String HoraFechamento { get; set; }
        public virtual Enums.StatusMovimentoEnum Status { get; set; }
        public virtual String CodigoRetaguarda { get; set; }
        public virtual IList<MovimentoTitulo> Titulos { get; set; }
        public virtual IList<Sangria> Sangrias { get; set; }
        public virtual IList<Suprimento> Suprimentos { get; set; }
        public virtual bool SincronizadoAbertura { get; set; }
        public virtual bool SincronizadoFechamento { get; set; }
        /// <summary>
        /// These totals and Saldo are stored values; nothing in this class computes them from the
        /// Sangrias or Suprimentos lists.
        /// </summary>
        public virtual decimal TotalSuprimento { get; set; }
        public virtual decimal TotalSangria { get; set; }
        public virtual decimal TotalEntrada { get; set; }
        public virtual decimal TotalSaida { get; set; }
        public virtual decimal Saldo { get; set; }

        #endregion
        #region Métodos Publicos

        public virtual string DescricaoCompleta()
        {
            // The date argument is already a string from ToShortDateString, so it appears in the
            // current culture's short date form.
            return string.Format("Movimento Nº {0} do dia {1:dd/MM/yyyy} às {2} encerrado às {3}h com um saldo de R$ {4}.", Id, DataAbertura.ToShortDateString(), HoraAbertura, HoraFechamento, Saldo);
        }

        public override string ToString()
        {
            // Produces the same text as DescricaoCompleta.
            return string.Format("Movimento Nº {0} do dia {1:dd/MM/yyyy} às {2} encerrado às {3}h com um saldo de R$ {4}.", Id, DataAbertura.ToShortDateString(), HoraAbertura, HoraFechamento, Saldo);
        }

        public virtual void GerarCodigoRetaguarda()
        {
            Movimento seguranca = this;
            string codigo = "MO";
            // Throws NullReferenceException if Funcionario is null.
            int idPC = Funcionario.Id;
            // Pads to at least two digits: Id 7 gives "07", while Id 123 stays "123", so the code
            // length varies.
            String idPCStr = idPC.ToString().PadLeft(2, '0');
            string dtStr = DateTime.Now.ToString("yyMMddHHmm");
            // Gives 0 to 9998 without padding, so this part is one to four digits; Id 7 and delta
            // 42 give "MO07", ten time digits, then "42".
            int delta = new Random().Next(9999);
            seguranca.CodigoRetaguarda = String.Concat(codigo, idPCStr, dtStr, delta.ToString());
            AppInfo.Log.Debug(String.Format("((Modelo)Movimento)GeraCodigoRetaguarda - Incluido o codigo de Retaguarda {0}.", CodigoRetaguarda));
        }

        /// <summary>
        /// The thread gets this same instance, not a copy, and returns at once; it is a foreground
        /// thread, so the process waits for it on exit. A failure on that thread is only logged.
        /// </summary>
        public virtual void Sincronizar(bool novaThread = true)
        {
            // With false, the repository call runs on the caller's thread and any exception
            // reaches the caller unlogged.
            if (novaThread)
            {
                Thread t = new Thread(() => {
                    try { Repositorio.MovimentoRepositorio.Sincronizar(this); }
                    catch (Exception ex) { AppInfo.Log.Error("Erro ao sincronizar o movimento: " + ex); }
                });
                t.Start();
            }
            else Repositorio.MovimentoRepositorio.Sincronizar(this);
        }

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the same list objects and Funcionario instance, so
            // adding to the clone's Titulos also changes the original's list.
            return MemberwiseClone();
        }

        #endregion

    }
}
