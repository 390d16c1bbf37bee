// Stand-in for Castle ActiveRecord's HQL queries (no registry here serves it): runs the HQL
// through NHibernate with positional parameters.
using System;
using System.Collections;
using NHibernate;

namespace Castle.ActiveRecord.Queries
{
    public class SimpleQuery
    {
        private readonly Type returnType;
        private readonly object[] parameters;
        private int firstResult;
        private int maxResults = -1;

        public SimpleQuery(Type targetType, Type returnType, string hql, params object[] positionalParameters)
        {
            TargetType = targetType;
            this.returnType = returnType;
            Query = hql;
            parameters = positionalParameters;
        }

        public Type TargetType { get; }

        /// <summary>The HQL text.</summary>
        public string Query { get; }

        public void SetQueryRange(int maxResults)
        {
            this.maxResults = maxResults;
        }

        public void SetQueryRange(int firstResult, int maxResults)
        {
            this.firstResult = firstResult;
            this.maxResults = maxResults;
        }

        /// <summary>
        /// Lists the rows as an array of the return type; a row of another type is converted to
        /// it (NHibernate gives count and sum of an int column as long).
        /// </summary>
        internal Array Execute(ISession session)
        {
            IQuery query = session.CreateQuery(Query);
            for (int i = 0; i < parameters.Length; i++)
            {
                query.SetParameter(i, parameters[i]);
            }
            query.SetFirstResult(firstResult);
            if (maxResults != -1)
            {
                query.SetMaxResults(maxResults);
            }

            IList rows = query.List();
            Array result = Array.CreateInstance(returnType, rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                object row = rows[i];
                result.SetValue(row == null || returnType.IsInstanceOfType(row) ? row : Convert.ChangeType(row, returnType), i);
            }
            return result;
        }
    }

    public class SimpleQuery<T> : SimpleQuery
    {
        public SimpleQuery(string hql, params object[] positionalParameters)
            : base(typeof(T), typeof(T), hql, positionalParameters)
        {
        }

        public T[] Execute()
        {
            return (T[])ActiveRecordBase.ExecuteQuery(this);
        }
    }
}
