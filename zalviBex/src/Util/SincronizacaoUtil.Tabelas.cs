using System.Collections.Generic;
using zalviBex.Modelos;

namespace zalviBex.Util
{
    public static partial class SincronizacaoUtil
    {
        /// <summary>
        /// Traz do servidor as séries de nota fiscal, de onde sai a numeração das notas do caixa.
        /// </summary>
        public static void SincronizarNotas()
        {
            SincronizacaoHelper.SincronizarTabelasConfiguracao<NotaFiscalSerie>();
        }

        /// <summary>
        /// Traz do servidor as formas de pagamento (títulos) e os planos de pagamento que o caixa
        /// oferece na venda.
        /// </summary>
        public static void SincronizarVariaveisPdv()
        {
            SincronizacaoHelper.SincronizarTabelasConfiguracao<Titulo>();
            SincronizacaoHelper.SincronizarTabelasConfiguracao<PlanoPagamento>();
        }

        /// <summary>
        /// O movimento como vai para o servidor: só os seus campos, sem as listas locais de
        /// títulos, sangrias e suprimentos, e sem o Id local (o servidor dá o seu).
        /// </summary>
        private static Movimento SemDetalhes(Movimento movimento)
        {
            movimento.Id = 0;
            movimento.Titulos = new List<MovimentoTitulo>();
            movimento.Sangrias = new List<Sangria>();
            movimento.Suprimentos = new List<Suprimento>();
            return movimento;
        }
    }
}
