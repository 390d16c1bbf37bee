/*
 * Describes a collection property. Count turns it into an int property named "name.size" that
 * takes the usual comparisons, and NotEmpty gives an "exists elements(name)" condition without
 * parameters. The non-generic form treats elements as object.
 */
using System.Collections;
using System.Collections.Generic;

namespace ObjectQuery.Property
{
    public class ListProperty<T> : AbstractProperty<IList<T>>
    {
        #region .ctor

        public ListProperty()
        {
        }

        public ListProperty(string name)
            : base(name)
        {
        }

        #endregion

        #region Properties

        public ValueTypeProperty<int> Count
        {
            get { return new ValueTypeProperty<int>(this._PropertyName + ".size"); }
        }

        #endregion

        #region Methodes

        public Expression NotEmpty()
        {
            return new Expression(new ArrayList(), string.Format("exists elements({0})", _PropertyName));
        }

        #endregion
    }

    public class ListProperty : ListProperty<object>
    {
        #region .ctor

        public ListProperty()
        {
        }

        public ListProperty(string name)
            : base(name)
        {
        }

        #endregion

    }
}
