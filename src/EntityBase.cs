/*
 * Gives each entity class static lookup and delete methods that take an Expression condition and
 * pass it straight to Mediator<T>, which turns it into a query on that entity type.
 */
using System;
using Castle.ActiveRecord;

namespace ObjectQuery
{
    [Serializable]
    public abstract class EntityBase<T> : ActiveRecordBase<T> where T : class
    {
        #region Static Methods

        public static T[] FindAll(Expression where)
        {
            return Mediator<T>.FindAll(where);
        }

        public static T FindOne(Expression where)
        {
            return Mediator<T>.FindOne(where);
        }

        public static T FindFirst(Expression where)
        {
            return Mediator<T>.FindFirst(where);
        }

        public static int DeleteAll(Expression where)
        {
            return Mediator<T>.DeleteAll(where);
        }

        #endregion
    }
}
