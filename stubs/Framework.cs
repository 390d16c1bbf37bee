// Stand-in for Castle ActiveRecord's session factory holder (no registry here serves it).
using System;
using NHibernate;

namespace Castle.ActiveRecord.Framework
{
    public interface ISessionFactoryHolder
    {
        ISession CreateSession(Type type);

        void ReleaseSession(ISession session);
    }

    /// <summary>Opens a new session of one NHibernate session factory and closes it on release.</summary>
    public class SessionFactoryHolder : ISessionFactoryHolder
    {
        private readonly ISessionFactory factory;

        public SessionFactoryHolder(ISessionFactory factory)
        {
            this.factory = factory;
        }

        public ISession CreateSession(Type type)
        {
            return factory.OpenSession();
        }

        public void ReleaseSession(ISession session)
        {
            session.Dispose();
        }
    }
}
