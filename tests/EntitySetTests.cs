/*
 * Checks that EntitySet<string> passes typed and untyped Add, Insert and Remove through to the
 * ArrayList it wraps.
 */
using System.Collections;
using ObjectQuery;
using Xunit;

namespace Tests
{
    public class EntitySetTests
    {
        [Fact]
        public void TypedListOverAnUntypedOne()
        {
            ArrayList list = new ArrayList();
            EntitySet<string> set = new EntitySet<string>(list);
            set.Add("a");
            ((IList)set).Add("b");
            set.Insert(0, "z");

            Assert.Equal(new[] { "z", "a", "b" }, set);
            Assert.Equal(3, list.Count);
            Assert.Equal("a", set[1]);
            Assert.True(set.Remove("a"));
            Assert.False(set.Remove("q"));
            // Once "a" is removed, "b" sits at index 1, behind "z".
            Assert.Equal(1, set.IndexOf("b"));
        }
    }
}
