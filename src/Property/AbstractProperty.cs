/*
 * Defines the base of every query property: a name string, which is the text spliced into queries,
 * plus a type. AbstractCriteria holds the name, AbstractProperty adds descending order, and
 * AbstractProperty<P> turns comparisons into Expression objects. A comparison with a value of P
 * binds the value as a ? parameter. A comparison with another property writes both names into the
 * text and binds nothing. Null comparisons become is null or is not null checks.
 */
using System;

namespace ObjectQuery.Property
{

	public class AbstractCriteria
	{
		#region Protected Propertys

		private string _propertyName;

		protected internal string _PropertyName
		{
			get { return _propertyName; }
			set { _propertyName = value; }
		}
		
		protected internal virtual Type _PropertyType
		{
			get { return typeof(Object); }
		}

		#endregion

		#region Ctor

		public AbstractCriteria()
		{
		}

		public AbstractCriteria(string name)
		{
			_propertyName = name;
		}
		#endregion

		#region Operators

		/// <summary>
		/// Lets a property be used wherever a string is expected, giving its name.
		/// </summary>
		public static implicit operator string(AbstractCriteria p)
		{
			return p._propertyName;
		}

		
		#endregion
	}

	public class AbstractProperty : AbstractCriteria
	{
		#region Ctor

		public AbstractProperty()
		{
		}

		public AbstractProperty(string name)
			: base(name)
		{
		}

		#endregion

		#region Methods

		public AbstractProperty DescOrder()
		{
			// Returns a new property instead of changing this one; "name" becomes "name desc".
			return new AbstractProperty(this._PropertyName + " desc");
		}

		#endregion

	}

	public class AbstractProperty<P> : AbstractProperty
	{
		#region Ctor

		public AbstractProperty()
		{
		}

		public AbstractProperty(string name)
			: base(name)
		{
		}

		#endregion

		#region Protected Propertys

		protected internal override Type _PropertyType
		{
			get { return typeof(P); }
		}

		#endregion

		#region Operators

		public static Expression operator ==(AbstractProperty<P> property, P value)
		{
			// For a non-nullable value type P this test is never true, so the value is always
			// bound. A null reference or an empty nullable becomes an is null check instead of a ?
			// bound to null.
			if (value == null)
			{
				return property.IsNull();
			}
			else
			{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				param.Add(value);
				string v = string.Format("{0} = ?", property._PropertyName);
				return new Expression(param, v);
			}
		}

		public static Expression operator ==(AbstractProperty<P> property1, AbstractProperty<P> property2)
		{
			// The cast to object is needed because == on two properties is overloaded here to
			// return an Expression, not a bool.
			if ((object)property2 == null)
			{
				return property1.IsNull();
			}
			else
			{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				string v = string.Format("{0} = {1}", property1._PropertyName, property2._PropertyName);
				return new Expression(param, v);
			}
		}

		public static Expression operator !=(AbstractProperty<P> property, P value)
		{
			if (value == null)
			{
				return property.IsNotNull();
			}
			else
			{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				param.Add(value);
				string v = string.Format("{0} != ?", property._PropertyName);
				return new Expression(param, v);
			}
		}

		public static Expression operator !=(AbstractProperty<P> property1, AbstractProperty<P> property2)
		{
			if ((object)property2 == null)
			{
				return property1.IsNotNull();
			}
			else
			{
				System.Collections.ArrayList param = new System.Collections.ArrayList();
				string v = string.Format("{0} != {1}", property1._PropertyName, property2._PropertyName);
				return new Expression(param, v);
			}
		}

		#endregion

		#region Methods

		public Expression In(P[] values)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string placeholders = string.Empty;
			foreach (P val in values)
			{
				param.Add(val);
				// Appends ",?" per value and then trims the leading comma, so three values give
				// "name in (?,?,?)" with parameters in array order. An empty array gives "name in
				// ()" and no parameters.
				placeholders += ",?";
			}
			placeholders = placeholders.TrimStart(new char[] { ',' });
			string v = string.Format("{0} in ({1})", this._PropertyName, placeholders);
			return new Expression(param, v);
		}

		public Expression NotIn(P[] values)
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string placeholders = string.Empty;
			foreach (P val in values)
			{
				param.Add(val);
				placeholders += ",?";
			}
			placeholders = placeholders.TrimStart(new char[] { ',' });
			string v = string.Format("{0} not in ({1})", this._PropertyName, placeholders);
			return new Expression(param, v);
		}

		public Expression IsNotNull()
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string v = string.Format("{0} is not null", this._PropertyName);
			return new Expression(param, v);
		}

		public Expression IsNull()
		{
			System.Collections.ArrayList param = new System.Collections.ArrayList();
			string v = string.Format("{0} is null", this._PropertyName);
			return new Expression(param, v);
		}


		
		public override bool Equals(object obj)
		{

			if (null == obj)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Equality requires the same runtime type and the same name, which matches
			// GetHashCode, since that mixes exactly those two.
			if (obj.GetType() != this.GetType())
				return false;

			AbstractProperty oAbstractProperty = (AbstractProperty)obj;

			return this._PropertyName == oAbstractProperty._PropertyName;
		}

		public override int GetHashCode()
		{
			return ((_PropertyName.GetHashCode()) ^ (this.GetType().GetHashCode()));
		}

		#endregion

	}
}
