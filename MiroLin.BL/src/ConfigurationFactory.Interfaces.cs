/*
 * Contracts for building the NHibernate configuration, one variant taking an instance lock object,
 * and for getting the session factory of a connection context.
 */
using MiroLin.BL.Extensions;
using MiroLin.BL.NhibTune;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Event;
using System.Collections.Concurrent;
using System.Configuration;

namespace MiroLin.BL
{
    public interface IConfigurationFactory
    {
        NHibernate.Cfg.Configuration Create(object instanceLock);
    }

    public interface INhibConfigurationFactory
    {
        NHibernate.Cfg.Configuration Create();
        ISessionFactory GetSessionFactory(IConectionContext connectionContext);
    }
}
