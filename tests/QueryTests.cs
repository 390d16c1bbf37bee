using System.Linq;
using Example;
using ObjectQuery;
using Xunit;

namespace Tests
{
    public class QueryTests : DatabaseTest
    {
        [Fact]
        public void FromWhereFindAllReturnsTheMatchingRows()
        {
            Customer[] rows = Query.From(c).Where(c.Score >= 20).FindAll();

            Assert.Equal(new[] { "Bob", "Cid" }, rows.Select(r => r.Name).OrderBy(n => n));
        }
    }
}
