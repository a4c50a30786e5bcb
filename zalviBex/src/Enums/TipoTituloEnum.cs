/*
 * Title kinds Dinheiro (0) through Vale (4). The labels of Outros and Vale carry extra notes in
 * parentheses.
 */
using System.ComponentModel;
namespace zalviBex.Enums
{
    public enum TipoTituloEnum
    {
        [Description("Dinheiro")]
        Dinheiro,
        [Description("Cart\x00e3o")]
        Cartao,
        [Description("Duplicata")]
        Duplicata,
        [Description("Outros (ECF/POS + BALCAO)")]
        Outros,
        [Description("Vale mercadoria (POS)")]
        Vale
    }
}
