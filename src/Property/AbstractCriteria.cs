namespace ObjectQuery.Property
{
    /// <summary>
    /// Abstract Criteria
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AbstractCriteria<T> : AbstractProperty<T>where T : class
    {
        /// <summary>
        /// The path.
        /// </summary>
        protected readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractCriteria&lt;T&gt;"/> class.
        /// </summary>
        protected AbstractCriteria():this("_" + typeof(T).Name + "_")
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractCriteria&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        protected AbstractCriteria(string path):base(path)
        { 
            // The path is also passed to the base class as this property's name, so the criteria
            // can be used anywhere a property is expected.
            this._path = path;
        }

        /// <summary>
        /// InnerJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> InnerJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J: class
        {
            // Every join starts a new JoinCriteria that wraps this criteria, so two join calls on
            // the same criteria build two separate joins instead of chaining.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.InnerJoin<J>(entity, on);
            return join;
        }
        
        /// <summary>
        /// LeftOuterJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> LeftOuterJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            // Same as InnerJoin, but a left outer join is recorded on the new JoinCriteria.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.LeftOuterJoin<J>(entity, on);
            return join;
        }
        
        /// <summary>
        /// RightOuterJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> RightOuterJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            // Same as InnerJoin, but a right outer join is recorded on the new JoinCriteria.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.RightOuterJoin<J>(entity, on);
            return join;
        }

        /// <summary>
        /// FullJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> FullJoin<J>(AbstractCriteria<J> entity, ListProperty<J> on) where J : class
        {
            // Same as InnerJoin, but a full join is recorded on the new JoinCriteria.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.FullJoin<J>(entity, on);
            return join;
        }
        
        /// <summary>
        /// InnerJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> InnerJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            // This overload takes the join condition as another criteria of type J instead of a
            // ListProperty.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.InnerJoin<J>(entity, on);
            return join;
        }
        
        /// <summary>
        /// LeftOuterJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> LeftOuterJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            // Overload of LeftOuterJoin with the condition given as a criteria of type J.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.LeftOuterJoin<J>(entity, on);
            return join;
        }
        
        /// <summary>
        /// RightOuterJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> RightOuterJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            // Overload of RightOuterJoin with the condition given as a criteria of type J.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.RightOuterJoin<J>(entity, on);
            return join;
        }

        /// <summary>
        /// FullJoin
        /// </summary>
        /// <typeparam name="J"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="on">The on.</param>
        /// <returns></returns>
        public JoinCriteria<T> FullJoin<J>(AbstractCriteria<J> entity, AbstractCriteria<J> on) where J : class
        {
            // Overload of FullJoin with the condition given as a criteria of type J.
            JoinCriteria<T> join = new JoinCriteria<T>(this);
            join.FullJoin<J>(entity, on);
            return join;
        }
    }
}
