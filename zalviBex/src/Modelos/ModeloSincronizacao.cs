/*
 * Plain base model with Id, CodigoRetaguarda and a long sync sequence, all virtual and inherited
 * by NCM.
 */
namespace zalviBex.Modelos
{
    public class ModeloSincronizacao
    {

        #region "Atributos"

        public virtual int Id { get; set; }

        public virtual string CodigoRetaguarda { get; set; }

        public virtual long SequenciaSincronizacao { get; set; }

        #endregion

    }
}
