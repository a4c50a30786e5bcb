/*
 * Reads a named PDV layout from an INI file under the application's Layout folder and turns its
 * entries into image paths, a target resolution, and CtrlBobina field positions and sizes. It also
 * applies per-control overrides for position, size, font, background image and label colour.
 * CarregarLayout stores the opened file in the static Arquivo field. RetornarLayoutControle and
 * AplicarConfiguracaoControle read from that field, so CarregarLayout must run first. A later
 * CarregarLayout call replaces the file those methods see.
 */
using System;
using System.IO;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using zalviBex.Controles;

namespace zalviBex.Util
{
    public class PdvLayout
    {
        #region Propriedades

        public string ImagemFundoVenda { get; set; }

        public string ImagemFundoFechamento { get; set; }

        public string ImagemFundoFinalizacao { get; set; }

        public string ImagemConsultaProduto { get; set; }

        public string ImagemConsultaCliente { get; set; }

        public string ImagemLogoPrincipal { get; set; }

        public string ProdutoSemImagem { get; set; }

        public int ResolucaoW { get; set; }

        public int ResolucaoH { get; set; }

        public string IconeOnline { get; set; }

        public string IconeOffline { get; set; }

        #endregion

        #region Static

        /// <summary>
        /// Shared by all static methods and set only by CarregarLayout; it stays null until a
        /// layout has been loaded.
        /// </summary>
        private static ArquivoINI Arquivo = null;

        /// <summary>
        /// The section name is the control key, so every setting of one control sits in one INI
        /// section. Settings that are empty or absent keep the ControleConfig defaults.
        /// </summary>
        public static ControleConfig RetornarLayoutControle(string nomeControle)
        {
            var ctrlConfig = new ControleConfig();

            ctrlConfig.NomeControle = nomeControle;

            #region Posição
            var posicao = Arquivo.Ler(nomeControle, "Posicao");

            if (!String.IsNullOrEmpty(posicao))
            {
                // Expects "X;Y" with at least two parts; any part past the second is ignored, and
                // a non-numeric part makes Convert.ToInt32 throw.
                var valores = posicao.Split(';');

                
                ctrlConfig.Posicao = new Point
                {
                    X = Convert.ToInt32(valores[0]),
                    Y = Convert.ToInt32(valores[1])
                };
            }
            #endregion

            #region Tamanho
            var tamanho = Arquivo.Ler(nomeControle, "Tamanho");

            if (!String.IsNullOrEmpty(tamanho))
            {
                var valores = tamanho.Split(';');

                ctrlConfig.Tamanho = new Size
                {
                    Width = Convert.ToInt32(valores[0]),
                    Height = Convert.ToInt32(valores[1])
                };
            }
            #endregion

            #region Cores
            ctrlConfig.Cor = Arquivo.Ler(nomeControle, "CorLetra");
            #endregion

            #region Fonte
            ctrlConfig.Fonte = Arquivo.Ler(nomeControle, "Fonte");
            var tamanhoFonte = Arquivo.Ler(nomeControle, "TamanhoFonte");

            if (!String.IsNullOrEmpty(tamanhoFonte))
                ctrlConfig.TamanhoFonte = Convert.ToInt32(tamanhoFonte);

            // Bold is set only by an exact, case-sensitive "S"; anything else, including "s",
            // gives regular weight.
            ctrlConfig.Negrito = Arquivo.Ler(nomeControle, "NegritoFonte") == "S";
            #endregion

            #region Imagem
            ctrlConfig.Fundo = Arquivo.Ler(nomeControle, "Imagem");
            #endregion

            return ctrlConfig;
        }

        /// <summary>
        /// Also used for sizes, where X carries the width and Y the height. Only a value with
        /// exactly two parts is parsed: "120;35" gives (120,35), while "120" or "1;2;3" give (0,0).
        /// </summary>
        public static Point RetornarPosicao(string posicao)
        {
            var valores = posicao.Split(';');
            var point = new Point();

            if (valores.Count() == 2)
            {
                point.X = Convert.ToInt32(valores[0]);
                point.Y = Convert.ToInt32(valores[1]);
            }

            return point;
        }

        public static PdvLayout CarregarLayout(string nomeLayout)
        {
            // The INI file sits beside the per-layout image folder: layout "Padrao" reads
            // BaseDirectory\Layout\Padrao.ini.
            Arquivo = new ArquivoINI(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Layout"), nomeLayout + ".ini"));

            var layout = new PdvLayout();
            var chaveImagem = "Imagem";

            #region Telas Principais
            layout.ImagemFundoVenda = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "FundoVenda"));
            layout.ImagemFundoFechamento = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "FundoFechamento"));
            layout.ImagemFundoFinalizacao = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "FundoFinalizacao"));
            layout.ImagemConsultaProduto = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "ConsultaProduto"));
            layout.ImagemConsultaCliente = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "ConsultaCliente"));
            layout.ImagemLogoPrincipal = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "LogoPrincipal"));
            layout.ProdutoSemImagem = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "ProdutoSemImagem"));
            layout.IconeOnline = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "IconeOnline"));
            layout.IconeOffline = CarregarImagem(nomeLayout, Arquivo.Ler(chaveImagem, "IconeOffline"));
            #endregion

            #region Resolucao

            // The resolution is read from the same "Imagem" section as the images and is kept only
            // when it has exactly two parts; otherwise both values stay 0.
            var resolucao = Arquivo.Ler(chaveImagem, "Resolucao");

            if (!String.IsNullOrEmpty(resolucao))
            {
                var valores = resolucao.Split(';');

                if (valores.Count() == 2)
                {
                    layout.ResolucaoW = Convert.ToInt32(valores[0]);
                    layout.ResolucaoH = Convert.ToInt32(valores[1]);
                }
            }

            #endregion

            #region Ctrl Bobina

            // These assign static members of CtrlBobina, so the loaded positions apply to that
            // control type as a whole rather than to the returned layout object.
            CtrlBobina.SequenciaPosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "CodigoSequenciaPosicao"));
            CtrlBobina.SequenciaTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "CodigoSequenciaTamanho"));
            CtrlBobina.CodigoBarraPosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "CodigoBarraPosicao"));
            CtrlBobina.CodigoBarraTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "CodigoBarraTamanho"));
            CtrlBobina.DescricaoPosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "DescricaoPosicao"));
            CtrlBobina.DescricaoTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "DescricaoTamanho"));
            CtrlBobina.QuantidadePosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "QuantidadePosicao"));
            CtrlBobina.QuantidadeTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "QuantidadeTamanho"));
            CtrlBobina.UnidadePosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "UnidadePosicao"));
            CtrlBobina.UnidadeTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "UnidadeTamanho"));
            CtrlBobina.ValorTotalPosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "ValorTotalPosicao"));
            CtrlBobina.ValorTotalTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "ValorTotalTamanho"));
            CtrlBobina.ValorUnitarioPosicao = RetornarPosicao(Arquivo.Ler("CtrlBobina", "ValorUnitarioPosicao"));
            CtrlBobina.ValorUnitarioTamanho = RetornarPosicao(Arquivo.Ler("CtrlBobina", "ValorUnitarioTamanho"));
            #endregion
            return layout;
        }

        /// <summary>
        /// Image names resolve inside a folder named after the layout, for example "fundo.png" in
        /// layout "Padrao" becomes BaseDirectory\Layout\Padrao\fundo.png.
        /// </summary>
        private static String CarregarImagem(string cLayout, string cImagem)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Layout", cLayout, cImagem);
        }

        public static void AplicarConfiguracaoControle(String nomeForm, Control ctrl)
        {
            // The INI section is the form name and control name joined by a dot, e.g.
            // "FrmVenda.lblTotal".
            var cfg = RetornarLayoutControle(nomeForm + "." + ctrl.Name);

            // A position of (0,0) is treated as not configured and leaves the designer location in
            // place; a point with one positive coordinate is still applied.
            if (cfg.Posicao.X > 0 || cfg.Posicao.Y > 0)
            {
                ctrl.Location = new Point(cfg.Posicao.X, cfg.Posicao.Y);
            }

            // Sizes below 10 in either dimension are ignored, so a missing or tiny entry cannot
            // collapse the control.
            if (cfg.Tamanho.Width >= 10 && cfg.Tamanho.Height >= 10)
            {
                ctrl.Size = new Size(cfg.Tamanho.Width, cfg.Tamanho.Height);
            }

            if (!String.IsNullOrEmpty(cfg.Fonte))
            {
                ctrl.Font = new Font(cfg.Fonte, cfg.TamanhoFonte, cfg.Negrito ? FontStyle.Bold : FontStyle.Regular);
            }

            if (!String.IsNullOrEmpty(cfg.Fundo))
            {
                // The Fundo path is passed as stored in the INI, not joined to the layout folder
                // as the CarregarImagem paths are.
                ctrl.BackgroundImage = Image.FromFile(cfg.Fundo);
            }

            if (!String.IsNullOrEmpty(cfg.Cor))
            {
                // The check is exact type equality, so classes derived from LabelControl do not
                // get the colour.
                if (ctrl.GetType() == typeof(LabelControl))
                {
                    // Colour is written as "R;G;B". "255;0;0" gives red. With fewer than three
                    // parts, or with a part that fails TryParse, that channel stays 0, so a bad
                    // value falls back toward black.
                    var rgb = cfg.Cor.Split(';');
                    var red = 0;
                    var green = 0;
                    var blue = 0;

                    if (rgb.Length >= 3)
                    {
                        int.TryParse(rgb[0], out red);
                    }

                    if (rgb.Length >= 3)
                    {
                        int.TryParse(rgb[1], out green);
                    }

                    // Color.FromArgb throws ArgumentException when a channel is outside 0–255.
                    if (rgb.Length >= 3)
                        int.TryParse(rgb[2], out blue);

                    ((LabelControl)ctrl).Appearance.ForeColor = Color.FromArgb(red, green, blue);
                }
            }
        }

        #endregion
    }
}
