using System.IO;
using Example;
using Xunit;

// The session factory holder is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts on a new SQLite file holding the example's rows.</summary>
    public abstract class DatabaseTest
    {
        protected readonly CustomerCriteria c = new CustomerCriteria();
        protected readonly OrderCriteria o = new OrderCriteria();

        protected DatabaseTest()
        {
            Program.Start(Path.GetTempFileName());
            Program.Seed();
        }
    }
}
