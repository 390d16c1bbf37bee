/*
 * Adds text matching and string building to properties. The matching methods bind the pattern as a
 * parameter. StartsWith, EndsWith and Contains only add % on one or both sides before calling
 * Like. The other methods return new properties whose name is wrapped text.
 */
namespace ObjectQuery.Property
{
	public class StringProperty : ComparableProperty<string>
	{
		#region Ctor

		public StringProperty()
		{
		}

		public StringProperty(string name)
			: base(name)
		{
		}
		#endregion

		#region Methods

		public Expression InsensitiveLike(string value)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(value);
			// Both the column and the pattern are lowered, so case is ignored on either side.
			string v = string.Format("lower({0}) like lower(?)", this._PropertyName);
			return new Expression(param, v);
		}

		public Expression Like(string value)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			param.Add(value);
			string v = string.Format("{0} like ?", this._PropertyName);
			return new Expression(param, v);
		}

		public Expression EndsWith(string value)
		{
			// Any % or _ already in value keeps its pattern meaning, since nothing is escaped.
			return this.Like("%" + value);
		}

		public Expression StartsWith(string value)
		{
			return this.Like(value + "%");
		}

		public Expression Contains(string value)
		{
			return this.Like("%" + value + "%");
		}

		/// <summary>
		/// Returns StringProperty
		/// </summary>
		public StringProperty ToUpper()
		{
			return new StringProperty(string.Format("upper({0})", this._PropertyName));
		}

		/// <summary>
		/// Returns StringProperty
		/// </summary>
		public StringProperty ToLower()
		{
			return new StringProperty(string.Format("lower({0})", this._PropertyName));
		}

		#endregion

		#region Operators

		public static StringProperty operator +(StringProperty property, string value)
		{
			// value is written into the text as is, not bound as a parameter, so it must already
			// be valid query text such as a quoted literal.
			string v = string.Format("({0} || {1})", property._PropertyName, value);
			return new StringProperty(v);
		}

		public static StringProperty operator +(StringProperty property1, StringProperty property2)
		{
			string v = string.Format("({0} || {1})", property1._PropertyName, property2._PropertyName);
			return new StringProperty(v);
		}

		#endregion
	}
}
