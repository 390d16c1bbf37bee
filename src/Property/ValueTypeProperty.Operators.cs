using System;

namespace ObjectQuery.Property
{
	/// <summary>
	/// Value Type Property.
	/// </summary>
	/// <typeparam name="P"></typeparam>
	public partial class ValueTypeProperty<P> : ComparableProperty<P>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ValueTypeProperty&lt;P&gt;"/> class.
		/// </summary>
		public ValueTypeProperty()
		{
		}
    
		/// <summary>
		/// Initializes a new instance of the <see cref="ValueTypeProperty&lt;P&gt;"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public ValueTypeProperty(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Adds the specified property.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator +(ValueTypeProperty<P> property, P value)
		{
			// Builds HQL text rather than computing a value: a property "p" plus 5 gives "(p +
			// 5)". The value is written with its default string formatting, not bound as a
			// parameter.
			string v = string.Format("({0} + {1})", property._PropertyName, value);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Adds the specified property1.
		/// </summary>
		/// <param name="property1">The property1.</param>
		/// <param name="property2">The property2.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator +(ValueTypeProperty<P> property1, ValueTypeProperty<P> property2)
		{
			// The parentheses keep nested expressions grouped, e.g. (a + b) * c gives "((a + b) *
			// c)".
			string v = string.Format("({0} + {1})", property1._PropertyName, property2._PropertyName);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Subtracts the specified property.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator -(ValueTypeProperty<P> property, P value)
		{
			// Each operator returns a new property and leaves both operands unchanged, so they can
			// be reused in other expressions.
			string v = string.Format("({0} - {1})", property._PropertyName, value);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Subtracts the specified property1.
		/// </summary>
		/// <param name="property1">The property1.</param>
		/// <param name="property2">The property2.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator -(ValueTypeProperty<P> property1, ValueTypeProperty<P> property2)
		{
			string v = string.Format("({0} - {1})", property1._PropertyName, property2._PropertyName);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Multiplies the specified property.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator *(ValueTypeProperty<P> property, P value)
		{
			// Multiplication follows the same pattern: a property "p" times 3 gives "(p * 3)".
			string v = string.Format("({0} * {1})", property._PropertyName, value);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Multiplies the specified property1.
		/// </summary>
		/// <param name="property1">The property1.</param>
		/// <param name="property2">The property2.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator *(ValueTypeProperty<P> property1, ValueTypeProperty<P> property2)
		{
			string v = string.Format("({0} * {1})", property1._PropertyName, property2._PropertyName);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Divides the specified property.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator /(ValueTypeProperty<P> property, P value)
		{
			// The text is passed to the database as written, so the database's rules for division
			// apply, including integer division on integer columns.
			string v = string.Format("({0} / {1})", property._PropertyName, value);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Divides the specified property1.
		/// </summary>
		/// <param name="property1">The property1.</param>
		/// <param name="property2">The property2.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator /(ValueTypeProperty<P> property1, ValueTypeProperty<P> property2)
		{
			string v = string.Format("({0} / {1})", property1._PropertyName, property2._PropertyName);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Bitwises the and.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator &(ValueTypeProperty<P> property, P value)
		{
			// The value is unboxed to int before formatting, so P must box to an int; any other
			// underlying type throws InvalidCastException here.
			string v = string.Format("({0} & {1})", property._PropertyName, (int)(object)value);
			return new ValueTypeProperty<P>(v);
		}
    
		/// <summary>
		/// Bitwises the and.
		/// </summary>
		/// <param name="property1">The property1.</param>
		/// <param name="property2">The property2.</param>
		/// <returns></returns>
		public static ValueTypeProperty<P> operator &(ValueTypeProperty<P> property1, ValueTypeProperty<P> property2)
		{
			// Combining two properties writes both names into the HQL with no cast.
			string v = string.Format("({0} & {1})", property1._PropertyName, property2._PropertyName);
			return new ValueTypeProperty<P>(v);
		}
	}
}
