using Castle.ActiveRecord;

namespace ObjectQuery.Property
{
    /// <summary>
    /// ArrayProperty
    /// </summary>
    /// <typeparam name="P"></typeparam>
    public class ArrayProperty<P> : AbstractProperty<P>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayProperty&lt;P&gt;"/> class.
        /// </summary>
        public ArrayProperty()
        { }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayProperty&lt;P&gt;"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ArrayProperty(string name)
            : base(name)
        { }
    }
}
