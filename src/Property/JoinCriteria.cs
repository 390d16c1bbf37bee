/*
 * Builds the from-clause text of a query that joins several entities. The constructor starts with
 * the root entity's type name and alias. Each join method appends a join of the given path under
 * the given alias, changing this instance and returning it so calls can be chained. Query.FromJoin
 * later reads the finished From text.
 */
namespace ObjectQuery.Property
{
    public class JoinCriteria<T> where T : class
    {
        #region Properties

        internal string From;

        #endregion
        #region Ctor

        public JoinCriteria(AbstractCriteria<T> entity)
        {
            // A root of type Order with alias "o" starts From as "Order as o".
            From = entity._PropertyType.Name + " as " + entity._PropertyName;
        }

        #endregion

        #region Methods

        public JoinCriteria<T> InnerJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            // With on named "o.Lines" and entity alias "l", this adds " inner join o.Lines as l";
            // the join path comes from on and the alias from entity.
            From += " inner join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }

        public JoinCriteria<T> LeftOuterJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            From += " left outer join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }

        public JoinCriteria<T> RightOuterJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            From += " right outer join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        } 

        public JoinCriteria<T> FullJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            From += " full join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }




        /// <summary>
        /// These overloads write the same text as the ListProperty ones and differ only in
        /// accepting any criteria as the join path.
        /// </summary>
        public JoinCriteria<T> InnerJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            From += " inner join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }

        public JoinCriteria<T> LeftOuterJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            From += " left outer join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }

        public JoinCriteria<T> RightOuterJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            From += " right outer join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }

        public JoinCriteria<T> FullJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            From += " full join " + on._PropertyName + " as " + entity._PropertyName;
            return this;
        }

        #endregion

    }
}
