using Cybevia.SINPED.Interop.Classes.SPED;
using Cybevia.SINPED.Interop.Enums;
using System;

namespace zalviBex.Util {
    public static partial class SPEDUtil {
        private static NHibernate.ISession session = kLib.fabrica.FabricaSessaoNH.AbrirSessao(AppInfo.ConexaoServidor);
        private static SpedFiscal spedFiscal = null;

        public static string GerarVendasPeriodo(DateTime dataInicial, DateTime dataFinal, string codigoVersao, string codigoFinalidade, string codigoPerfil) {


            // The block writers fill this static field, so each call starts from a fresh instance
            // rather than adding to the previous period's blocks.
            spedFiscal = new SpedFiscal();

            BuildSpedFiscalBlocks(dataInicial, dataFinal, codigoVersao, codigoFinalidade, codigoPerfil);
            WriteBlocoC(dataInicial, dataFinal);
            WriteHeaderBlock();
            WriteSalesBlock(dataInicial, dataFinal);
            WriteBlockDHeader();
            WriteBlockBHeader();
            WriteBlock1Header();



            string str = spedFiscal.GerarConteudo();

            return "";
        }

        
        #region TIPOS
        private static CodVerEnum ParseCodVer(string codigoVersao)
        {
            var result = CodVerEnum.Versao3_0_8;
            switch (codigoVersao)
            {
                case "017": { result = CodVerEnum.Versao3_0_1; break; }
                case "018": { result = CodVerEnum.Versao3_0_2; break; }
                case "019": { result = CodVerEnum.Versao3_0_3; break; }
                case "020": { result = CodVerEnum.Versao3_0_4; break; }
                case "021": { result = CodVerEnum.Versao3_0_5; break; }
                case "022": { result = CodVerEnum.Versao3_0_6; break; }
                case "023": { result = CodVerEnum.Versao3_0_7; break; }
                case "025": { result = CodVerEnum.Versao3_0_8; break; }
            }
            // Checked after the switch, so only the exact string "001.11" gives Versao3_0_9; null
            // and any code not listed above keep Versao3_0_8.
            if (codigoVersao == "001.11")
                result = CodVerEnum.Versao3_0_9;
            return result;
        }

        private static CodFinEnum ParseCodFin(string codigoFinalidade)
        {
            var result = CodFinEnum.ArquivoOriginal;
            // Only "1" marks a substitute file; null or any other code gives the original file.
            if (codigoFinalidade == "1")
                result = CodFinEnum.ArquivoSubstituto;
            return result;
        }

        private static IndPerfilEnum ParseIndPerfil(string codigoPerfil)
        {
            var result = IndPerfilEnum.PerfilA;

            // Only "1" selects PerfilB; "A", null and every other value give PerfilA.
            if (codigoPerfil == "1")
                result = IndPerfilEnum.PerfilB;
            else if (codigoPerfil == "A")
                result = IndPerfilEnum.PerfilA;

            return result;
        }
        private static TipoItemEnum ParseTipoItem(string tipoItem) {
            // Codes must be two-digit and zero-padded: "1", null or any unlisted code falls back
            // to MercadoriaRevenda, the same as "00".
            TipoItemEnum result = TipoItemEnum.MercadoriaRevenda;
            switch(tipoItem)
            {
                case "00": { result = TipoItemEnum.MercadoriaRevenda; break; }
                case "01": { result = TipoItemEnum.MateriaPrima; break; }
                case "02": { result = TipoItemEnum.Embalagem; break; }
                case "03": { result = TipoItemEnum.ProdutoEmProcesso; break; }
                case "04": { result = TipoItemEnum.ProdutoAcabado; break; }
                case "05": { result = TipoItemEnum.SubProduto; break; }
                case "06": { result = TipoItemEnum.RefugoGeraco; break; }
                case "07": { result = TipoItemEnum.MaterialDeUsoConsumo; break; }
                case "08": { result = TipoItemEnum.AtivoImobilizado; break; }
                case "09": { result = TipoItemEnum.ServicoIcms; break; }
                case "10": { result = TipoItemEnum.ServicoNaoIcms; break; }
                case "99": { result = TipoItemEnum.Outras; break; }
            }
            return result;
        }
        #endregion
    }
}
