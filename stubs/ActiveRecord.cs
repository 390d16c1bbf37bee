// Stand-in for Castle ActiveRecord (no registry here serves it): only the members that src/ calls,
// handing the work on to NHibernate.
using System;
using Castle.ActiveRecord.Framework;
using Castle.ActiveRecord.Queries;
using NHibernate;
using NHibernate.Cfg;

namespace Castle.ActiveRecord
{
    /// <summary>Marks a class as a stored entity.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ActiveRecordAttribute : Attribute
    {
    }

    public class ActiveRecordException : Exception
    {
        public ActiveRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ValidationException : Exception
    {
    }

    public abstract class ActiveRecordBase
    {
        /// <summary>
        /// Runs the query in a session taken from the holder and gives the session back.
        /// </summary>
        public static object ExecuteQuery(SimpleQuery query)
        {
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            ISession session = holder.CreateSession(query.TargetType);
            try
            {
                return query.Execute(session);
            }
            finally
            {
                holder.ReleaseSession(session);
            }
        }
    }

    [Serializable]
    public abstract class ActiveRecordBase<T> : ActiveRecordBase where T : class
    {
    }

    public class ActiveRecordMediator
    {
        private static ISessionFactoryHolder holder;

        /// <summary>
        /// The start call: builds the session factory from the caller's configuration (mappings,
        /// dialect, driver and connection string). A later call replaces the earlier one.
        /// </summary>
        public static void Initialize(Configuration configuration)
        {
            holder = new SessionFactoryHolder(configuration.BuildSessionFactory());
        }

        public static ISessionFactoryHolder GetSessionFactoryHolder()
        {
            if (holder == null)
            {
                throw new ActiveRecordException("ActiveRecordMediator.Initialize was not called", null);
            }
            return holder;
        }
    }

    public class ActiveRecordMediator<T> : ActiveRecordMediator where T : class
    {
    }
}
