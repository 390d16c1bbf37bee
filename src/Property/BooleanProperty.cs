/*
 * Lets a boolean property stand alone as a condition: it converts implicitly to "name = 1", and !
 * gives "name = 0", both with no parameters.
 */
using System.Collections;

namespace ObjectQuery.Property
{
    public class BooleanProperty : AbstractProperty<bool>
    {
        #region .ctor
       
        public BooleanProperty()
        {
        }

        public BooleanProperty(string name)
            : base(name)
        {
        }
        #endregion
        #region Methodes

        public static implicit operator Expression(BooleanProperty p)
        {
            return new Expression(new ArrayList(), p._PropertyName + " = 1");
        }

        public static Expression operator !(BooleanProperty p)
        {
            return new Expression(new ArrayList(), p._PropertyName + " = 0");
        }
        #endregion
    }
}
