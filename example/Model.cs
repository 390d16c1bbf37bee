/*
 * Maps two stored entities, customers and their orders, and gives each a criteria class whose
 * properties name a member for queries. Each property builds a new term on each access by
 * appending "." and the member name to the criteria's path. OrderCriteria.Customer returns a
 * CustomerCriteria on the ".Customer" path, so o.Customer.Name yields "_Order_.Customer.Name" in
 * the query text the tests expect.
 */
using System.Collections.Generic;
using Castle.ActiveRecord;
using ObjectQuery;
using ObjectQuery.Property;

namespace Example
{
    [ActiveRecord]
    public class Customer : EntityBase<Customer>
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual bool Active { get; set; }
        public virtual int Score { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new Customer's Orders is not null until it is set
        /// otherwise.
        /// </summary>
        public virtual IList<Order> Orders { get; set; } = new List<Order>();
    }

    [ActiveRecord]
    public class Order : EntityBase<Order>
    {
        public virtual int Id { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual int Total { get; set; }
    }

    public class CustomerCriteria : AbstractCriteria<Customer>
    {
        public CustomerCriteria()
        {
        }

        /// <summary>
        /// The path becomes the alias prefix of every property; QueryTests passes "_Sibling_" so
        /// that a second Order alias can share one query.
        /// </summary>
        public CustomerCriteria(string path)
            : base(path)
        {
        }

        public StringProperty Name { get { return new StringProperty(_path + ".Name"); } }
        public BooleanProperty Active { get { return new BooleanProperty(_path + ".Active"); } }
        public ValueTypeProperty<int> Score { get { return new ValueTypeProperty<int>(_path + ".Score"); } }
        public ListProperty<Order> Orders { get { return new ListProperty<Order>(_path + ".Orders"); } }
    }

    public class OrderCriteria : AbstractCriteria<Order>
    {
        public OrderCriteria()
        {
        }

        public OrderCriteria(string path)
            : base(path)
        {
        }

        /// <summary>An AbstractProperty&lt;Customer&gt; that also leads on to the customer's properties.</summary>
        public CustomerCriteria Customer { get { return new CustomerCriteria(_path + ".Customer"); } }
        public ValueTypeProperty<int> Total { get { return new ValueTypeProperty<int>(_path + ".Total"); } }
    }
}
