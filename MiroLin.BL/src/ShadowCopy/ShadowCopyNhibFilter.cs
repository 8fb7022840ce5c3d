using System.Collections.Generic;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Type;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL.ShadowCopy
{
    /// <summary>
    /// Session filter hiding the shadow copies (rows with negated ids) of entities under XEye; on in every new session.
    /// </summary>
    public class ShadowCopyNhibFilter : INhibFilterDefiner
    {
        public const string FILTER_NAME = "ShadowCopy";
        private static FilterDefinition _definition;

        public static void Configure() =>
            _definition = new FilterDefinition(FILTER_NAME, null, new Dictionary<string, IType>(), false);

        public IEnumerable<FilterDefinition> GetFilters() => _definition == null ? new FilterDefinition[0] : new[] { _definition };

        public static void Enable(ISessionHelper ses) => ((INHibSessionHelper)ses).NhibSession.EnableFilter(FILTER_NAME);

        public static void Disable(ISessionHelper ses) => ((INHibSessionHelper)ses).NhibSession.DisableFilter(FILTER_NAME);

        public static void Enable() => Enable(IocContainer.Get<ISessionHelper>());

        public static void Disable() => Disable(IocContainer.Get<ISessionHelper>());
    }

    /// <summary>Turns the shadow-copy filter on in each new session.</summary>
    public class ShadowCopySessionCfg : ISessionConfigurerNhib
    {
        public void Configure(ISession ses) => ses.EnableFilter(ShadowCopyNhibFilter.FILTER_NAME);
    }
}
