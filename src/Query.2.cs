using System;
using System.Collections;
using System.Collections.Generic;
using Castle.ActiveRecord;
using Castle.ActiveRecord.Queries;
using NHibernate;
using ObjectQuery.Property;

namespace ObjectQuery
{
    /// <summary>
    /// Query
    /// </summary>
   
    public class Query<T, R> where R : class
    {
        /// <summary>
        /// Entity name the HQL "from" clause starts with; every query built by this instance is
        /// rooted here.
        /// </summary>
        private string _from;
        private Expression _where;
        private Expression _having;
        private string _orderby = string.Empty;
        private string _groupby = string.Empty;
        private int _first = 0;
        /// <summary>
        /// -1 means no limit was set; CreateQuery applies a range only when this differs from -1.
        /// </summary>
        private int _max = -1;

        internal Query(string from)
        {
            this._from = from;
        }
#region Where
        /// <summary>
        /// Where
        /// </summary>
        /// <param name="expression">expression</param>
        /// <returns>Query(T, R)</returns>
        public Query<T, R> Where(Expression expression)
        {
            // Repeated Where calls are combined with AND through the Expression & operator, so
            // filters accumulate and never replace each other.
            if(_where != null)
            {
                _where = _where & expression;
            }
            else
            {
                _where = expression;
            }
            return this;
        }
#endregion
#region SetQueryRange
    /// <summary>
    /// Sets the query range.
    /// </summary>
    /// <param name="maxResults">The max results.</param>
    /// <returns>Query(T, R)</returns>
        public Query<T, R> SetQueryRange(int maxResults)
        {
            _max = maxResults;
            return this;
        }
    
    /// <summary>
    /// Sets the query range.
    /// </summary>
    /// <param name="firstResult">The first result.</param>
    /// <param name="maxResults">The max results.</param>
    /// <returns>Query(T, R)</returns>
        public Query<T, R> SetQueryRange(int firstResult, int maxResults)
        {
            _first = firstResult;
            _max = maxResults;
            return this;
        }

        #endregion
#region OrderBy
    /// <summary>
    /// Orders the by.
    /// </summary>
    /// <param name="orders">The orders.</param>
    /// <returns>Query(T, R)</returns>
        public Query<T, R> OrderBy(AbstractProperty orders)
        {
            // Each call appends a leading comma; CreateQuery trims the outer commas, so OrderBy(a)
            // then OrderBy(b) yields "order by a,b" in call order.
            _orderby = _orderby + ","+ (string)orders;
            return this;
        }

    /// <summary>
    /// Orders the by.
    /// </summary>
    /// <param name="orders">The orders.</param>
    /// <returns>Query(T, R)</returns>
        public Query<T, R> OrderBy(params AbstractProperty[] orders)
        {
			// An empty array leaves the ordering unchanged.
			foreach (AbstractProperty orderby in orders)
			{
				_orderby = _orderby + "," + (string)orderby;
			}
        	return this;
        }
    #endregion
#region GroupBy
    /// <summary>
    /// Groups the by.
    /// </summary>
    /// <param name="groups">The groups.</param>
    /// <returns>Query(T, R)</returns>
        public Query<T, R> GroupBy(AbstractProperty groups)
        {
            // Same comma scheme as OrderBy; columns accumulate across calls in call order.
            _groupby = _groupby + ","+ (string)groups ;
            return this;
        }
    
    /// <summary>
    /// Groups the by.
    /// </summary>
    /// <param name="groups">The groups.</param>
    /// <returns>Query(T, R)</returns>
        public Query<T, R> GroupBy(params AbstractProperty[] groups)
        {
            foreach (AbstractProperty group in groups)
            {
                _groupby = _groupby + "," + (string)group;
            }
            return this;
        }
        #endregion
#region Having
    /// <summary>
    /// Havings the specified expression.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
        public Query<T, R> Having(Expression expression)
        {

            // Repeated Having calls are joined with AND, mirroring Where.
            if (_having != null)
            {
                _having = _having & expression;
            }
            else
            {
                _having = expression;
            }
            return this;
        }
        #endregion
#region Create Query
    /// <summary>
    /// Creates the query.
    /// </summary>
    /// <param name="select">The select.</param>
    /// <returns></returns>
        private SimpleQuery CreateQuery(params AbstractProperty[] select)
        {
            // Without an explicit projection the result rows are typed as R.
            return CreateQuery<R>(select);
        }

        private SimpleQuery CreateQuery<S>(params AbstractProperty[] select)
        {
            // Clause order matters for HQL: from, where, group by, having, then order by; the
            // select prefix is inserted in front afterwards.
            String hql = "from " + _from;
			// A where expression whose Value is null or empty is skipped, so an empty filter adds
			// no bare "where".
			if (_where != null && !string.IsNullOrEmpty(_where.Value))
            {
                hql += string.Format(" where {0}", _where.Value);
            }

            if(!string.IsNullOrEmpty(_groupby))
            {
                // Trim removes the leading comma left by GroupBy, e.g. ",a,b" becomes "a,b".
                hql += string.Format(" group by {0}", _groupby.Trim(','));
            }

			if (_having != null && !string.IsNullOrEmpty(_having.Value))
			{
				hql += string.Format(" having {0}", _having.Value);
			}

            // With no columns the HQL has no select clause and returns whole entities.
            if(select.Length > 0)
            {
                string columns = string.Empty;
                foreach(AbstractProperty column in select)
                {
                    columns = columns + "," + column._PropertyName;
                }
                columns = columns.Trim(',');
                // The select list is prepended so it comes before "from", e.g. "select a,b from X
                // where ...".
                hql = string.Format("select {0} ", columns) + hql;
            }

            if(!string.IsNullOrEmpty(_orderby))
            {
                hql += " order by " + _orderby.Trim(',');
            }
            
            ArrayList paramList = new ArrayList();

            // Where parameters are added before having parameters, matching the order their
            // placeholders appear in the text; swapping these blocks would bind values to the
            // wrong placeholders.
            if (_where != null && _where.ParamList != null)
            {
                paramList.AddRange(_where.ParamList);
            }

            if (_having != null && _having.ParamList != null)
            {
                paramList.AddRange(_having.ParamList);
            }

            SimpleQuery simpleQuery = new SimpleQuery(typeof(T), typeof(S), hql, paramList.ToArray());

            // When _first is 0 only the maximum is passed, so SetQueryRange(0, n) and
            // SetQueryRange(n) produce the same query.
            if (_max != -1)
            {
                if (_first != 0) simpleQuery.SetQueryRange(_first, _max);
                else simpleQuery.SetQueryRange(_max);
            }

            return simpleQuery;
            
        }
        #endregion
#region FindOne
    /// <summary>
    /// Finds the one.
    /// </summary>
    /// <returns></returns>
        public R FindOne()
        {
            SimpleQuery query = CreateQuery();
            R[] rResult = (R[])ActiveRecordBase.ExecuteQuery(query);
            // More than one row is treated as an error rather than silently taking the first; zero
            // rows returns null.
            if (rResult.Length > 1)
                throw new Exception(typeof(R).Name 
                    + ".FindOne returned " + rResult.Length + " rows. Expecting one or none");
            return rResult.Length > 0 ? rResult[0] : null;
        }
    
    /// <summary>
    /// Finds the one from query .
    /// Following method works for querying sinlge parameters
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <param name="select">The select.</param>
    /// <returns></returns>
        public S FindOne<S>(AbstractProperty<S> select)
        {
            SimpleQuery query = CreateQuery<S>(select);
            S[] result = (S[])ActiveRecordBase.ExecuteQuery(query);
            // The message names R even though the rows here are of type S.
            if (result.Length > 1)
                throw new Exception(typeof(R).Name
                    + ".FindOne returned " + result.Length + " rows. Expecting one or none");
            // No row gives default(S), so a value type returns 0 or false rather than signalling
            // absence.
            return result.Length > 0 ? result[0] : default(S);
        }
    #endregion
#region FindFirst
    /// <summary>
    /// Finds the first.
    /// </summary>
    /// <returns></returns>
        public R FindFirst()
        {
            SimpleQuery query = CreateQuery();
            // Limits the fetch to one row, replacing any range set through SetQueryRange.
            query.SetQueryRange(1);
            R[] rResult = (R[])ActiveRecordBase.ExecuteQuery(query);
            return rResult.Length > 0 ? rResult[0] : null;
        }
    
    /// <summary>
    /// Finds the first.
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <param name="select">The select.</param>
    /// <returns></returns>
        public S FindeFirst<S>(AbstractProperty<S> select)
        {
            SimpleQuery query = CreateQuery<S>(select);
            query.SetQueryRange(1);
            S[] result = (S[])ActiveRecordBase.ExecuteQuery(query);
            return result.Length > 0 ? result[0] : default(S);
        }
        #endregion
#region Count
    /// <summary>
    /// Count
    /// </summary>
    public int Count()
    {
        // Runs "select count(*)" on a copy without ordering or range, so any where, group by and
        // having already set still apply; with a group by each group gives a row, so the rows
        // are counted.
        Query<T, R> counted = (Query<T, R>)MemberwiseClone();
        counted._orderby = string.Empty;
        counted._first = 0;
        counted._max = -1;
        int[] counts = counted.FindAll<int>(new AbstractProperty<int>("count(*)"));
        if (!string.IsNullOrEmpty(_groupby)) return counts.Length;
        return counts.Length > 0 ? counts[0] : 0;
    }
    #endregion
#region FindAll
    /// <summary>
    /// Finds all.
    /// </summary>
    /// <returns></returns>
        public R[] FindAll()
        {
            SimpleQuery query = CreateQuery();
            return (R[])ActiveRecordBase.ExecuteQuery(query);
        }

    /// <summary>
    /// Finds all.
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <param name="select">The select.</param>
    /// <returns></returns>
        public S[] FindAll<S>(AbstractProperty<S> select)
        {
            SimpleQuery query = CreateQuery<S>(select);
            return (S[])ActiveRecordBase.ExecuteQuery(query);
        }
    
    /// <summary>
    /// Finds all.
    /// </summary>
    /// <param name="select">The select.</param>
    /// <returns></returns>
        public object[][] FindAll(params AbstractProperty[] select)
        {
            // Several selected columns come back as one object[] per row, in the order given in
            // select.
            SimpleQuery query = CreateQuery<object[]>(select);
            return (object[][])ActiveRecordBase.ExecuteQuery(query);
        }
        #endregion
    /// <summary>
    /// To String.
    /// </summary>
    /// <param name="select">The select.</param>
    /// <returns></returns>
        public string ToString(params AbstractProperty[] select)
        {
            SimpleQuery simpleQuery = CreateQuery(select);
            // Appends each bound value after the HQL, numbered @1, @2... in binding order, where
            // first and having second.
            string parameters = "\r\n";
            int paramsNo = 1;
            if (_where != null)
            {
                foreach (object o in _where.ParamList)
                {
                    parameters += string.Format("\r\n @{0} = {1}", paramsNo++, o);
                }
            }
            if (_having != null)
            {
                foreach (object o in _having.ParamList)
                {
                    parameters += string.Format("\r\n @{0} = {1}", paramsNo++, o);
                }
            }
            return simpleQuery.Query + parameters;
        }
    }
}
