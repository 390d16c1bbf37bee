/*
 * Checks each kind of query term by running it as a Where clause and comparing the names of the
 * matching customers. The last tests check computed columns, aggregates, and the HQL text of null
 * comparisons and In lists.
 */
using System.Linq;
using Example;
using ObjectQuery;
using Xunit;

namespace Tests
{
    public class TermTests : DatabaseTest
    {
        private string[] Names(Expression where)
        {
            // Sorting the names keeps the assertions independent of the order the database returns
            // rows in.
            return Query.From(c).Where(where).FindAll().Select(r => r.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void FilterTerms()
        {
            Assert.Equal(new[] { "Bob" }, Names(c.Name == "Bob"));
            // Between includes both ends, so scores 10 and 20 match.
            Assert.Equal(new[] { "Ann", "Bob" }, Names(c.Score.Between(10, 20)));
        }

        [Fact]
        public void StringTerms()
        {
            Assert.Equal(new[] { "Bob" }, Names(c.Name.InsensitiveLike("%B%")));
            // Ann concatenated with its upper-case form gives "AnnANN".
            Assert.Equal(new[] { "Ann" }, Names((c.Name + c.Name.ToUpper()) == "AnnANN"));
        }

        [Fact]
        public void BooleanAndCollectionTerms()
        {
            Assert.Equal(new[] { "Bob" }, Names(!c.Active));
            // Ann and Bob have orders; Cid has none.
            Assert.Equal(new[] { "Ann", "Bob" }, Names(c.Orders.NotEmpty()));
            Assert.Equal(new[] { "Ann" }, Names(c.Orders.Count > 1));
        }

        [Fact]
        public void CombinedTerms()
        {
            // && binds tighter than ||: active with a score over 15 matches Cid, and the name test
            // adds Bob.
            Assert.Equal(new[] { "Bob", "Cid" }, Names(c.Active && c.Score > 15 || c.Name == "Bob"));
        }

        [Fact]
        public void ComputedTerms()
        {
            Assert.Equal(new[] { 60, 40, 20 }, Query.From(c).OrderBy(c.Score.DescOrder()).FindAll(c.Score * 2));
            // Division is integer: Cid gives 30 - 15 = 15 > 10, while Bob gives 20 - 10 = 10,
            // which fails.
            Assert.Equal(new[] { "Cid" }, Names(c.Score - c.Score / 2 > 10));
        }

        [Fact]
        public void Aggregates()
        {
            object[][] rows = Query.From(o).GroupBy(o.Customer.Name).Having(Aggregate.RowCount() > 1)
                .FindAll(o.Customer.Name, Aggregate.Sum(o.Total));

            // Only Ann has more than one order; her sum comes back as a long, 5 + 15 = 20L.
            Assert.Equal(new[] { new object[] { "Ann", 20L } }, rows);
            Assert.Equal(30, Query.From(c).FindOne(Aggregate.Max(c.Score)));
        }

        [Fact]
        public void NullAndInTerms()
        {
            // Comparing with null gives "is null" and no ? placeholder.
            Assert.Equal("_Customer_.Name is null", (c.Name == (string)null).Value);
            Assert.Equal("_Customer_.Name is not null", (c.Name != (string)null).Value);
            Expression @in = c.Name.In(new[] { "Ann", "Cid" });
            Assert.Equal("_Customer_.Name in (?,?)", @in.Value);
            Assert.Equal(new[] { "Ann", "Cid" }, Names(@in));
        }
    }
}
