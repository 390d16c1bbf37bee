/*
 * Checks how queries built from the criteria objects run against the seeded rows: ranges, joins,
 * multi-entity selects, counts and single-row lookups. One test also checks the exact HQL text and
 * parameter list that ToString produces.
 */
using System;
using System.Linq;
using Example;
using ObjectQuery;
using Xunit;

namespace Tests
{
    public class QueryTests : DatabaseTest
    {
        [Fact]
        public void OrderByWithARange()
        {
            // Scores in descending order are 30, 20, 10; skipping one row and taking one leaves
            // Bob.
            Customer[] rows = Query.From(c).OrderBy(c.Score.DescOrder()).SetQueryRange(1, 1).FindAll();

            Assert.Equal("Bob", rows.Single().Name);
        }

        [Fact]
        public void TextKeepsClausesCallOrderAndNumberedParametersInPlaceholderOrder()
        {
            string text = Query.From(o)
                .Where(!(o.Total > 1 | o.Total < 2)).Where(o.Total != 3)
                .GroupBy(o.Customer.Name).GroupBy(o.Total)
                .Having(Aggregate.RowCount() > 4).Having(Aggregate.Max(o.Total) <= 5)
                .OrderBy(o.Total).OrderBy(o.Customer.Name)
                .ToString(o.Customer.Name, o.Total);

            // Repeated Where and Having calls are joined with and, GroupBy and OrderBy keep their
            // call order, and after a blank line the values are listed as @1 to @5 in placeholder
            // order.
            Assert.Equal("select _Order_.Customer.Name,_Order_.Total from Order as _Order_"
                + " where ((not (_Order_.Total > ? or _Order_.Total < ?)) and _Order_.Total != ?)"
                + " group by _Order_.Customer.Name,_Order_.Total having (count(*) > ? and max(_Order_.Total) <= ?)"
                + " order by _Order_.Total,_Order_.Customer.Name\r\n\r\n @1 = 1\r\n @2 = 2\r\n @3 = 3\r\n @4 = 4\r\n @5 = 5", text);
        }

        [Fact]
        public void ChainedJoins()
        {
            // A second Order alias lets the query join orders twice without the alias names
            // clashing.
            OrderCriteria sibling = new OrderCriteria("_Sibling_");
            // Each row holds the order, its customer and the sibling order; only order 5 matches,
            // and its customer Ann has the siblings 5 and 15.
            object[][] rows = Query.FromJoin(o.InnerJoin(c, o.Customer).LeftOuterJoin(sibling, c.Orders))
                .Where(o.Total == 5).OrderBy(sibling.Total).FindAll();

            Assert.Equal(new[] { "Ann", "Ann" }, rows.Select(r => ((Customer)r[1]).Name));
            Assert.Equal(new[] { 5, 15 }, rows.Select(r => ((Order)r[2]).Total));
        }

        [Fact]
        public void SeveralEntitiesGiveColumnsAndACount()
        {
            Query<Customer, object[]> query = Query.From(c, o).Where(o.Customer == c).OrderBy(o.Total);

            Assert.Equal(new[] { new object[] { "Ann", 5 }, new object[] { "Bob", 7 }, new object[] { "Ann", 15 } },
                query.FindAll(c.Name, o.Total));
            Assert.Equal(3, query.Count());
            // Count ignores the range, so it stays 3 after SetQueryRange(1, 2).
            Assert.Equal(3, query.SetQueryRange(1, 2).Count());
            // For a grouped query, Count counts the groups: Ann and Bob.
            Assert.Equal(2, Query.From(o).GroupBy(o.Customer.Name).Count());
        }

        [Fact]
        public void RangeFromZeroIsTheSameAsAMaximum()
        {
            Assert.Equal(Query.From(c).OrderBy(c.Name).SetQueryRange(0, 2).FindAll(c.Name),
                Query.From(c).OrderBy(c.Name).SetQueryRange(2).FindAll(c.Name));
        }

        [Fact]
        public void FindOneThrowsForSeveralRowsAndGivesNothingForNone()
        {
            Assert.Throws<Exception>(() => Query.From(c).FindOne());
            Assert.Null(Query.From(c).Where(c.Score > 99).FindOne());
            // With no matching row, FindOne for an int column returns 0.
            Assert.Equal(0, Query.From(c).Where(c.Score > 99).FindOne(c.Score));
        }

        [Fact]
        public void FirstRows()
        {
            Assert.Equal("Cid", Query.From(c).OrderBy(c.Score.DescOrder()).FindFirst().Name);
            // Names sorted alphabetically start with Ann.
            Assert.Equal("Ann", Query.From(c).OrderBy(c.Name).FindeFirst(c.Name));
        }
    }
}
