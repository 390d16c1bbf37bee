// Stand-in NHibernate driver for Microsoft.Data.Sqlite, for which NHibernate has none: the
// database is SQLite in-process. Set hbm2ddl.keywords to none beside it.
using NHibernate.Driver;

namespace Stubs
{
    public class SqliteDriver : ReflectionBasedDriver
    {
        public SqliteDriver()
            : base("Microsoft.Data.Sqlite", "Microsoft.Data.Sqlite.SqliteConnection", "Microsoft.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql => true;

        public override bool UseNamedPrefixInParameter => true;

        public override string NamedPrefix => "@";

        public override bool SupportsMultipleOpenReaders => false;
    }
}
