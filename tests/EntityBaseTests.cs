/*
 * Exercises the static lookups that Customer and Order gain from EntityBase, against the rows that
 * DatabaseTest seeds.
 */
using System;
using System.Linq;
using Castle.ActiveRecord;
using Example;
using ObjectQuery;
using Xunit;

namespace Tests
{
    public class EntityBaseTests : DatabaseTest
    {
        [Fact]
        public void LookupsRunTheFragmentAsAWhereClause()
        {
            Assert.Equal(new[] { "Bob", "Cid" }, Customer.FindAll(c.Score > 15).Select(r => r.Name).OrderBy(n => n));
            Assert.Equal("Ann", Customer.FindOne(c.Name == "Ann").Name);
            Assert.True(Customer.FindFirst(c.Active).Active);
            // DeleteAll returns the number of rows removed; after Cid is gone, two customers
            // remain.
            Assert.Equal(1, Customer.DeleteAll(c.Name == "Cid"));
            Assert.Equal(2, Query.From(c).Count());
        }

        [Fact]
        public void FindOneThrowsForSeveralRowsAndGivesNullForNone()
        {
            // Two customers are active (Ann and Cid), so FindOne throws; with no match it returns
            // null.
            Assert.Throws<Exception>(() => Customer.FindOne(c.Active));
            Assert.Null(Customer.FindOne(c.Name == "Zed"));
        }

        [Fact]
        public void DeleteAllCountsTheRowsItRemovesAlsoByAnEntity()
        {
            Customer ann = Customer.FindOne(c.Name == "Ann");

            // Comparing with a loaded entity matches Ann's orders 5 and 15, leaving only Bob's
            // order 7.
            Assert.Equal(2, Order.DeleteAll(o.Customer == ann));
            Assert.Equal(new[] { 7 }, Query.From(o).FindAll(o.Total));
        }

        [Fact]
        public void DeleteAllWithANullParameterThrows()
        {
            // A null among the In values makes DeleteAll throw ActiveRecordException.
            Assert.Throws<ActiveRecordException>(() => Customer.DeleteAll(c.Name.In(new[] { "Ann", null })));
        }
    }
}
