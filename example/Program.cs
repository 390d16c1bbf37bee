/*
 * Creates the schema in a SQLite file, stores three customers and three orders, and prints the
 * results of several ObjectQuery queries over them. Start must run before Seed and before any
 * query, because both get the session factory holder from ActiveRecordMediator, which throws until
 * Initialize has run. Each query names its entity through a criteria object (c or o), whose
 * properties supply the terms for Where, OrderBy, GroupBy and the selected columns.
 */
using System;
using System.IO;
using Castle.ActiveRecord;
using Castle.ActiveRecord.Framework;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Tool.hbm2ddl;
using ObjectQuery;
using Environment = NHibernate.Cfg.Environment;

namespace Example
{
    public static class Program
    {
        /// <summary>Starts the stand-in on a SQLite file and creates the schema there.</summary>
        public static void Start(string path)
        {
            Configuration configuration = new Configuration();
            configuration.SetProperty(Environment.Dialect, typeof(SQLiteDialect).AssemblyQualifiedName);
            configuration.SetProperty(Environment.ConnectionDriver, typeof(Stubs.SqliteDriver).AssemblyQualifiedName);
            configuration.SetProperty(Environment.ConnectionString, "Data Source=" + path);
            configuration.SetProperty(Environment.Hbm2ddlKeyWords, "none");
            configuration.AddAssembly(typeof(Customer).Assembly);
            // The arguments mean: do not print the script, but run it on the database, so the
            // tables exist in the file before any session opens.
            new SchemaExport(configuration).Create(false, true);
            // Builds the session factory from the same configuration; a second call replaces the
            // holder, which lets each test start again on a new file.
            ActiveRecordMediator.Initialize(configuration);
        }

        /// <summary>Stores Ann (active, 10, orders 5 and 15), Bob (20, order 7) and Cid (active, 30).</summary>
        public static void Seed()
        {
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            // The holder shown ignores the type argument and opens a session on its single
            // factory.
            ISession session = holder.CreateSession(typeof(Customer));
            try
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    Customer ann = new Customer { Name = "Ann", Active = true, Score = 10 };
                    Customer bob = new Customer { Name = "Bob", Active = false, Score = 20 };
                    // The customers are saved before the orders that refer to them.
                    session.Save(ann);
                    session.Save(bob);
                    session.Save(new Customer { Name = "Cid", Active = true, Score = 30 });
                    session.Save(new Order { Customer = ann, Total = 5 });
                    session.Save(new Order { Customer = ann, Total = 15 });
                    session.Save(new Order { Customer = bob, Total = 7 });
                    // Without Commit, disposing the transaction at the end of the using block
                    // would discard the rows.
                    transaction.Commit();
                }
            }
            finally
            {
                // Runs even when a save or the commit throws, so the session is always disposed.
                holder.ReleaseSession(session);
            }
        }

        public static void Main(string[] args)
        {
            // Path.GetTempFileName creates an empty file, which SQLite opens as a new, empty
            // database.
            Start(args.Length > 0 ? args[0] : Path.GetTempFileName());
            Seed();
            CustomerCriteria c = new CustomerCriteria();
            OrderCriteria o = new OrderCriteria();

            Console.WriteLine("Active customers, highest score first:");
            // Ann and Cid are active, so with scores sorted high to low this prints Cid 30, then
            // Ann 10.
            foreach (Customer customer in Query.From(c).Where(c.Active).OrderBy(c.Score.DescOrder()).FindAll())
                Console.WriteLine("  " + customer.Name + " " + customer.Score);

            Console.WriteLine("Customers joined to their orders over 6:");
            // Each row holds the customer at index 0 and the joined order at index 1; only totals
            // 15 (Ann) and 7 (Bob) exceed 6.
            foreach (object[] row in Query.FromJoin(c.InnerJoin(o, c.Orders)).Where(o.Total > 6).FindAll())
                Console.WriteLine("  " + ((Customer)row[0]).Name + " " + ((Order)row[1]).Total);

            Console.WriteLine("Order totals by customer:");
            // Grouped sums give Ann 20 (5 + 15) and Bob 7; Cid has no orders and yields no row.
            foreach (object[] row in Query.From(o).GroupBy(o.Customer.Name).FindAll(o.Customer.Name, Aggregate.Sum(o.Total)))
                Console.WriteLine("  " + row[0] + " " + row[1]);

            Console.WriteLine("A query's text:");
            // Prints the HQL with ? placeholders, followed by a numbered parameter list, in the
            // format QueryTests checks.
            Console.WriteLine(Query.From(c).Where(c.Name.StartsWith("A") && c.Score > 5).ToString());

            Console.WriteLine("Customer.FindAll(score over 15):");
            // The static lookup takes only the where term; Bob (20) and Cid (30) pass.
            foreach (Customer customer in Customer.FindAll(c.Score > 15))
                Console.WriteLine("  " + customer.Name);
        }
    }
}
