/*
 * Adds ordering conditions to properties whose values can be compared. Between and NotBetween bind
 * two parameters, low then high, in the same order as the two ? marks in the text. Each relational
 * operator has one form against a value, which is bound as a single parameter. The other form
 * compares against another property, writing both names into the text and binding nothing. C#
 * requires > with <, and >= with <=, to be declared in pairs.
 */
namespace ObjectQuery.Property
{
	public class ComparableProperty<P> : AbstractProperty<P>
	{
		#region Ctor

		public ComparableProperty()
		{
		}

		public ComparableProperty(string name)
			: base(name)
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// lo and hi are neither checked nor swapped; they go into the parameter list in the order
		/// given.
		/// </summary>
		public Expression Between(P lo, P hi)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(lo);
			param.Add(hi);
			// The parentheses keep the range test grouped inside any larger text it is joined
			// into.
			string v = string.Format("({0} between ? and ?)", this._PropertyName);
			return new Expression(param, v);
		}

		public Expression NotBetween(P lo, P hi)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(lo);
			param.Add(hi);
			string v = string.Format("({0} not between ? and ?)", this._PropertyName);
			return new Expression(param, v);
		}

	
		#endregion

		#region Operators

		/// <summary>
		/// A property named "age" compared with 18 gives "age &gt;= ?" with 18 as its only
		/// parameter.
		/// </summary>
		public static Expression operator >=(ComparableProperty<P> property, P value)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(value);
			string v = string.Format("{0} >= ?", property._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator >=(ComparableProperty<P> property1, ComparableProperty<P> property2)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			// Both sides are names, so this compares one column with another and the parameter
			// list stays empty.
			string v = string.Format("{0} >= {1}", property1._PropertyName, property2._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator >(ComparableProperty<P> property, P value)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(value);
			string v = string.Format("{0} > ?", property._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator >(ComparableProperty<P> property1, ComparableProperty<P> property2)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string v = string.Format("{0} > {1}", property1._PropertyName, property2._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator <=(ComparableProperty<P> property, P value)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(value);
			string v = string.Format("{0} <= ?", property._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator <=(ComparableProperty<P> property1, ComparableProperty<P> property2)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string v = string.Format("{0} <= {1}", property1._PropertyName, property2._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator <(ComparableProperty<P> property, P value)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(value);
			string v = string.Format("{0} < ?", property._PropertyName);
			return new Expression(param, v);
		}

		public static Expression operator <(ComparableProperty<P> property1, ComparableProperty<P> property2)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string v = string.Format("{0} < {1}", property1._PropertyName, property2._PropertyName);
			return new Expression(param, v);
		}

		#endregion

	}
}
