/*
 * Contracts for session factories, second-level cache control backed by Redis, and a session
 * helper exposing its NHibernate session.
 */
using MiroLin.BL.Extensions;
using MiroLin.BL.NhibTune;
using NHibernate;
using NHibernate.Cache;
using NHibernate.Cfg;
using NHibernate.Cfg.Loquacious;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Event;
using System;
using System.Data.Common;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Contexts;
using MiroLin.BL.ActionContext;
using StackExchange.Redis;
using NHibernate.Caches.StackExchangeRedis;

namespace MiroLin.BL
{
    public interface INhibSessionFactory
    {
        /// <summary>
        /// The configuration factory arrives as Lazy, so it is created only if Value is read.
        /// </summary>
        ISessionFactory GetSessionFactory(object instanceLock, IConectionContext connectionContext, Lazy<IConfigurationFactory> configurationFactory);
        void ResetSessionFactories();
        void Reset2dCache();
        bool IsRedisAvailable();
        void Disconnect2dCache();
        ConnectionMultiplexer RedisConn();
    }

    /// <summary>
    /// ModelHelper.ExecuteSQL casts its session helper to this to enlist commands in the current
    /// transaction.
    /// </summary>
    public interface INHibSessionHelper : ISessionHelper
    {
        ISession NhibSession { get; }
    }
}
