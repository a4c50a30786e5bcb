/*
 * Provides a list extension that returns a new List holding each element's Clone result, in the
 * same order.
 */
using zalviBex.DAO;
using zalviBex.Modelos;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zalviBex.Util
{
    public static class Extensions
    {
        public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
        {
            // A null element throws when its Clone is called.
            return listToClone.Select(item => (T)item.Clone()).ToList();
        }
    }
}
