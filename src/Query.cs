/*
 * Starts a query from one or more entities by building the from-clause text "Type as alias" for
 * each and passing it to Query<T, R>. One entity gives a Query<T, T>. Several entities, listed
 * with commas, or a join give a Query<T, object[]>.
 */
using ObjectQuery.Property;

namespace ObjectQuery
{
    public static class Query
    {
        #region From()

        public static Query<T, T> From<T>(AbstractCriteria<T> entity) where T : class
        {
            return new Query<T, T>(entity._PropertyType.Name + " as " + entity._PropertyName);

        }

        public static Query<T, object[]> From<T>(AbstractCriteria<T> entity1, AbstractCriteria entity2, params AbstractCriteria[] entitys) where T : class
        {
            string from = entity1._PropertyType.Name + " as " + entity1._PropertyName;
            // Entities Order "o" and Customer "c" give "Order as o, Customer as c".
            from += ", " + entity2._PropertyType.Name + " as " + entity2._PropertyName;
            foreach (AbstractCriteria val in entitys)
            {
                from += ", " + val._PropertyType.Name + " as " + val._PropertyName;
            }

            return new Query<T, object[]>(from);

        }

        public static Query<T, object[]> FromJoin<T>(JoinCriteria<T> join) where T : class
        {
            return new Query<T, object[]>(join.From);
        }
        #endregion
    }
}
