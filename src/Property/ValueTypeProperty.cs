namespace ObjectQuery.Property
{
	/// <summary>
	/// Adds no members. It is the type that Aggregate and ListProperty.Count return.
	/// </summary>
	public partial class ValueTypeProperty<P> : ComparableProperty<P>
	{
	}

	 
}
