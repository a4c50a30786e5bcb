/*
 * Builds a SPED Fiscal file for a date range and returns its generated text. GerarVendasPeriodo
 * puts a fresh SpedFiscal in a static field, then calls the block-building and block-writing
 * methods in a fixed order before calling Gerar. The parsing helpers turn the caller's string
 * codes into the interop enums. A single NHibernate session is opened when the class is first used
 * and is shared by every call.
 */
using Cybevia.SINPED.Interop.Classes.SPED;
using Cybevia.SINPED.Interop.Enums;
using System;

namespace zalviBex.Util {
    public static partial class SPEDUtil {
        /// <summary>
        /// Opened once during static initialization rather than per call, so every call reuses this
        /// one session.
        /// </summary>
        private static NHibernate.ISession session = AppInfo.ConexaoServidor.Factory.OpenSession();
        /// <summary>
        /// Replaced with a new instance at the start of each GerarVendasPeriodo, so nothing built
        /// in an earlier run is carried into the next file.
        /// </summary>
        private static SpedFiscal spedFiscal = null;

        public static string GerarVendasPeriodo(DateTime dataInicial, DateTime dataFinal, string codigoVersao, string codigoFinalidade, string codigoPerfil) {


            spedFiscal = new SpedFiscal();

            // Runs before any Write call, and receives the version, purpose and profile codes,
            // which none of the writers take.
            BuildSpedFiscalBlocks(dataInicial, dataFinal, codigoVersao, codigoFinalidade, codigoPerfil);
            WriteBlocoC(dataInicial, dataFinal);
            WriteHeaderBlock();
            WriteSalesBlock(dataInicial, dataFinal);
            WriteBlockDHeader();
            WriteBlockBHeader();
            WriteBlock1Header();



            // Gerar is called only after every block method above has run, so all of their output
            // is in the returned text.
            return spedFiscal.Gerar();
        }

        
        #region TIPOS
        /// <summary>
        /// Maps the version code to the enum, e.g. "020" gives vlVersao119 and "024" gives
        /// vlVersao124.
        /// </summary>
        private static CodVerEnum ParseCodVer(string codigoVersao)
        {
            var result = CodVerEnum.vlVersao124;
            switch (codigoVersao)
            {
                case "017": { result = CodVerEnum.vlVersao116; break; }
                case "018": { result = CodVerEnum.vlVersao117; break; }
                case "019": { result = CodVerEnum.vlVersao118; break; }
                case "020": { result = CodVerEnum.vlVersao119; break; }
                case "021": { result = CodVerEnum.vlVersao120; break; }
                case "022": { result = CodVerEnum.vlVersao121; break; }
                case "023": { result = CodVerEnum.vlVersao122; break; }
                case "025": { result = CodVerEnum.vlVersao124; break; }
            }
            // Checked after the switch, so only the exact string "001.11" gives vlVersao125 ("026"); null
            // and any code not listed above keep vlVersao124 ("025").
            if (codigoVersao == "001.11")
                result = CodVerEnum.vlVersao125;
            return result;
        }

        /// <summary>
        /// Only "1" gives raSubstituto; "0", null and any other value give raOriginal.
        /// </summary>
        private static CodFinEnum ParseCodFin(string codigoFinalidade)
        {
            var result = CodFinEnum.raOriginal;
            if (codigoFinalidade == "1")
                result = CodFinEnum.raSubstituto;
            return result;
        }

        private static IndPerfilEnum ParseIndPerfil(string codigoPerfil)
        {
            var result = IndPerfilEnum.pfPerfilA;

            // Only "1" selects pfPerfilB; "A", null and every other value give pfPerfilA.
            if (codigoPerfil == "1")
                result = IndPerfilEnum.pfPerfilB;
            else if (codigoPerfil == "A")
                result = IndPerfilEnum.pfPerfilA;

            return result;
        }
        /// <summary>
        /// Example: "09" gives tiServicos and "99" gives tiOutras.
        /// </summary>
        private static TipoItemEnum ParseTipoItem(string tipoItem) {
            // Codes must be two-digit and zero-padded: "1", null or any unlisted code falls back
            // to tiMercadoriaRevenda, the same as "00".
            TipoItemEnum result = TipoItemEnum.tiMercadoriaRevenda;
            switch(tipoItem)
            {
                case "00": { result = TipoItemEnum.tiMercadoriaRevenda; break; }
                case "01": { result = TipoItemEnum.tiMateriaPrima; break; }
                case "02": { result = TipoItemEnum.tiEmbalagem; break; }
                case "03": { result = TipoItemEnum.tiProdutoProcesso; break; }
                case "04": { result = TipoItemEnum.tiProdutoAcabado; break; }
                case "05": { result = TipoItemEnum.tiSubproduto; break; }
                case "06": { result = TipoItemEnum.tiProdutoIntermediario; break; }
                case "07": { result = TipoItemEnum.tiMaterialConsumo; break; }
                case "08": { result = TipoItemEnum.tiAtivoImobilizado; break; }
                case "09": { result = TipoItemEnum.tiServicos; break; }
                case "10": { result = TipoItemEnum.tiOutrosInsumos; break; }
                case "99": { result = TipoItemEnum.tiOutras; break; }
            }
            return result;
        }
        #endregion
    }
}
