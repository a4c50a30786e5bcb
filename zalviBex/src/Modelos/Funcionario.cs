/*
 * Holds an integer identifier plus name, login and password strings, each property virtual and
 * settable.
 */
namespace zalviBex.Modelos
{
    public class Funcionario
    {
        public Funcionario()
        {
        }

        public virtual int Id { get; set; }
        public virtual string Nome { get; set; }
        public virtual string Login { get; set; }
        public virtual string Senha { get; set; }
    }
}
