namespace zalviBex.Util
{
    /// <summary>
    /// Datas do caixa.
    /// </summary>
    public static class DataUtil
    {
        /// <summary>
        /// A data de hoje, sem a hora.
        /// </summary>
        public static System.DateTime DateTime()
        {
            return System.DateTime.Today;
        }
    }
}
