/*
 * Gives the main menu's images as Bitmap properties, each read by name through one shared
 * ResourceManager that the first read creates.
 */
namespace zalviBex.Properties
{
    /// <summary>
    /// Imagens do menu principal (frmMenuPrincipal), lidas de Properties/Resources.resx, onde são
    /// marcadores em branco: as imagens reais não estão no repositório.
    /// </summary>
    internal partial class Resources
    {
        /// <summary>
        /// Null until the first image is read; after that, every property reuses it.
        /// </summary>
        private static global::System.Resources.ResourceManager imagensMenu;

        private static System.Drawing.Bitmap Imagem(string nome)
        {
            if (imagensMenu == null)
                imagensMenu = new global::System.Resources.ResourceManager("zalviBex.Properties.Resources", typeof(Resources).Assembly);
            // A name missing from the resources gives null, and the cast keeps it null; a resource
            // of another type makes the cast throw InvalidCastException.
            return (System.Drawing.Bitmap)imagensMenu.GetObject(nome);
        }

        internal static System.Drawing.Bitmap sefaz32x32 { get { return Imagem("sefaz32x32"); } }
        internal static System.Drawing.Bitmap gerenciamento32x32 { get { return Imagem("gerenciamento32x32"); } }
        internal static System.Drawing.Bitmap caixafora32x32 { get { return Imagem("caixafora32x32"); } }
        internal static System.Drawing.Bitmap config32x32 { get { return Imagem("config32x32"); } }
        internal static System.Drawing.Bitmap relatorios32x32 { get { return Imagem("relatorios32x32"); } }
        internal static System.Drawing.Bitmap caixacheio32x32 { get { return Imagem("caixacheio32x32"); } }
    }
}
