/*
 * Owns one lock object per instance and passes it both to configuration creation and to
 * session-factory lookup. Building the configuration and building session factories therefore
 * serialize on the same monitor. Both collaborators are Lazy and are resolved on first use.
 */
using System;
using log4net;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL
{
    public class NhibConfigurationFactory : INhibConfigurationFactory
    { 
        private readonly object _instanceLock;
        private readonly Lazy<IConfigurationFactory> _configurationFactory;
        private readonly Lazy<INhibSessionFactory> _sessionFactory;

        public IConfigurationFactory ConfigurationFactory
        {
            get { return _configurationFactory.Value; }
        }

        public NhibConfigurationFactory(Lazy<IConfigurationFactory> nHibConfigurationFactory, Lazy<INhibSessionFactory> sessionFactory)
        {
            // The same object goes to both calls. SessionFactory locks it and then calls Create
            // with it, which the reentrant C# lock allows.
            _instanceLock = new object();
            _configurationFactory = nHibConfigurationFactory;
            _sessionFactory = sessionFactory;
        }

        public Configuration Create()
        {
            return ConfigurationFactory.Create(_instanceLock);
        }

       
        public ISessionFactory GetSessionFactory(IConectionContext connectionContext)
        {
            return _sessionFactory.Value.GetSessionFactory(_instanceLock, connectionContext, _configurationFactory);
        }
     
        
    }
}
