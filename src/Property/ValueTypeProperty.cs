namespace ObjectQuery.Property
{
	/// <summary>
	/// Adds no members. It is the type that Aggregate and ListProperty.Count return.
	/// </summary>
	public class ValueTypeProperty<T> : ComparableProperty<T>
	{
		#region Ctor

		public ValueTypeProperty()
		{
		}

		public ValueTypeProperty(string name)
            : base(name)
		{
		}

		#endregion
	}

	 
}
