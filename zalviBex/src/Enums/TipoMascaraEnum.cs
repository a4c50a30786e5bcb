/*
 * Input mask kinds. Unlike the other enums here, its members carry no Description labels.
 */
namespace zalviBex.Enums
{
    public enum TipoMascaraEnum
    {
        CPF,
        CNPJ,
        DDDTelefone9Digitos,
        DDDTelefone8Digitos,
        Telefone9Digitos,
        Telefone8Digitos,
        CEP,
        Placa
    }
}
