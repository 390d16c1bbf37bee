/*
 * Builds aggregate and distinct projections by wrapping an existing property's name in
 * query-function text. Each method returns a new property object that carries that text as its
 * name. No query is run here; other code places the results into a query as it would any property.
 * The input property is never changed.
 */
using System;
using ObjectQuery.Property;

namespace ObjectQuery
{
    public static class Aggregate
    {
        #region Distinct()

        /// <summary>
        /// Creates a fresh T through its parameterless constructor and overwrites only the name, so
        /// the result keeps the caller's concrete property type; a property named "price" becomes
        /// "distinct price".
        /// </summary>
        public static T Distinct<T>(T proj) where T : AbstractProperty, new()
        {
            T oT = new T();
            oT._PropertyName = String.Format( "distinct {0}", proj._PropertyName );
            return oT;
        }

        #endregion

        #region RowCount()

        public static ValueTypeProperty<int> RowCount()
        {
            return new ValueTypeProperty<int>("count(*)");
        }
        #endregion

        #region Count()

        public static ValueTypeProperty<int> Count(AbstractProperty property)
        {
            return new ValueTypeProperty<int>(string.Format("count({0})", property._PropertyName));
        } 

        #endregion

        #region CountDistinct()

        public static ValueTypeProperty<int> CountDistinct(AbstractProperty property)
        {
            return new ValueTypeProperty<int>(string.Format("count(distinct {0})", property._PropertyName));
        }   
	
        #endregion

        #region CountAll()

        public static ValueTypeProperty<int> CountAll(AbstractProperty property)
        {
            return new ValueTypeProperty<int>(string.Format("count(all {0})", property._PropertyName));
        }   
	
        #endregion 

        #region Max()

        /// <summary>
        /// Max, Min, Avg and Sum keep the element type of the input, so averaging a
        /// ValueTypeProperty&lt;int&gt; is typed as int. Every Count form is typed as int.
        /// </summary>
        public static ValueTypeProperty<T> Max<T>(ValueTypeProperty<T> property)
        {
            return new ValueTypeProperty<T>(string.Format("max({0})", property._PropertyName));
        } 

        #endregion

        #region Min()

        public static ValueTypeProperty<T> Min<T>(ValueTypeProperty<T> property)
        {
            return new ValueTypeProperty<T>(string.Format("min({0})", property._PropertyName));
        } 

        #endregion

        #region Avg()

        public static ValueTypeProperty<T> Avg<T>(ValueTypeProperty<T> property)
        {
            return new ValueTypeProperty<T>(string.Format("avg({0})", property._PropertyName));
        } 

        #endregion

        #region Sum()

        public static ValueTypeProperty<T> Sum<T>(ValueTypeProperty<T> property)
        {
            return new ValueTypeProperty<T>(string.Format("sum({0})", property._PropertyName));
        }    
	
        #endregion

    }
}
