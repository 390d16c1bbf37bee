/*
 * Runs queries and bulk deletes for entity type T from an Expression condition. Each method copies
 * the condition's parameters into an array in list order and builds the text "from T as _T_ where
 * ..." via Hql. It then executes that text through Castle ActiveRecord or an NHibernate session.
 * DeleteAll also works out an NHibernate type for each parameter before deleting.
 */
using System;
using System.Collections.Generic;

using Castle.ActiveRecord;
using Castle.ActiveRecord.Framework;
using Castle.ActiveRecord.Queries;

using NHibernate;
using NHibernate.Proxy;
using NHibernate.Type;

namespace ObjectQuery
{
    public class Mediator<T> : ActiveRecordMediator<T> where T : class
    {
        #region public Methods

        public static T[] FindAll(Expression where)
        {
            object[] args = new object[where.ParamList.Count];
            where.ParamList.CopyTo(args, 0);
            return new SimpleQuery<T>(Hql(where), args).Execute();
        }

        public static T FindOne(Expression where)
        {
            object[] args = new object[where.ParamList.Count];
            where.ParamList.CopyTo(args, 0);
            T[] array = new SimpleQuery<T>(Hql(where), args).Execute();

            // More than one match is an error here, while no match returns null.
            if (array.Length > 1)
            {
                throw new Exception(typeof(T).Name + ".FindOne returned " + array.Length + " rows. Expecting one or none");
            }
			
            return array.Length != 0 ? array[0] : default(T);
        }


        public static T FindFirst(Expression where)
        {
            object[] args = new object[where.ParamList.Count];
            where.ParamList.CopyTo(args, 0);
            SimpleQuery<T> simpleQuery = new SimpleQuery<T>(Hql(where), args);
            // Limiting the query to one row means only the first match is fetched, not the whole
            // result.
            simpleQuery.SetQueryRange(1);
            T[] array = simpleQuery.Execute();

            return array.Length != 0 ? array[0] : default(T);
        }


        public static int DeleteAll(Expression where)
        {
            int rowAffected;

            ISession session = Holder.CreateSession(typeof(T));
            try
            {
                object[] param = new Object[where.ParamList.Count];
                IType[] types = new IType[where.ParamList.Count];
                where.ParamList.CopyTo(param, 0);
                for (int i = 0; i < param.Length; i++)
                {
                    // The typed Delete call needs one IType per parameter, matched by position. A
                    // null parameter makes GuessType throw, and the general catch below wraps that
                    // exception.
                    types[i] = GuessType(param[i]);
                }

                rowAffected = session.Delete(Hql(where), param, types);
                session.Flush();
            }
            catch (ValidationException)
            {
                // ValidationException passes through unchanged; any other failure is wrapped in an
                // ActiveRecordException naming T, and the session is released in every case.
                throw;
            }
            catch (Exception ex)
            {
                throw new ActiveRecordException("Could not perform DeleteAll for " + typeof(T).Name, ex);
            }
            finally
            {
                Holder.ReleaseSession(session);
            }

            return rowAffected;
        }

        #endregion

        internal static ISessionFactoryHolder Holder
        {
            get { return ActiveRecordMediator.GetSessionFactoryHolder(); }
        }

        #region Private Methods

        /// <summary>
        /// Roots the where fragment on T under the alias that AbstractCriteria&lt;T&gt; uses by default.
        /// </summary>
        private static string Hql(Expression where)
        {
            // For T named Order and a condition "(_Order_.Total > ?)" this yields "from Order as
            // _Order_ where (_Order_.Total > ?)".
            return string.Format("from {0} as _{0}_ where {1}", typeof(T).Name, where.Value);
        }

        private static IType GuessType(object param)
        {
            if (param == null)
            {
                throw new ArgumentNullException("param", "The IType can not be guessed for a null value.");
            }

            // The class is read without initializing a lazy proxy, so a proxied entity is typed by
            // its real class and is not loaded.
            Type clazz = NHibernateProxyHelper.GetClassWithoutInitializingProxy(param);
            return GuessType(clazz);

        }

        private static IType GuessType(Type clazz)
        {
            if (clazz == null)
            {
                throw new ArgumentNullException("clazz", "The IType can not be guessed for a null value.");
            }

            string typename = clazz.AssemblyQualifiedName;
            IType type = TypeFactory.HeuristicType(typename);

            // A type found by name wins unless it is only the serializable type. In that case a
            // class marked with ActiveRecordAttribute is typed as an entity first, and the
            // serializable type is used only when the attribute is absent.
            bool serializable = type != null && type is SerializableType;

            if (type != null && !serializable)
            {
                return type;
            }
            else if (clazz.IsDefined(typeof(ActiveRecordAttribute), true))
            {
                return NHibernateUtil.Entity(clazz);
            }
            else if (serializable)
            {
                return type;
            }
            else
            {
                throw new HibernateException("Could not determine a type for class: " + typename);
            }
        } 

        #endregion
    }
}
