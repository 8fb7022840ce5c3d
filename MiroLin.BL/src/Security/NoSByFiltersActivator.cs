/*
 * Switches every SBy filter of the current NHibernate session for the length of a using block.
 * Init enables, with the current token, only the filters whose key equals the Name of a type in
 * the given collection, and only when sbyApplied is true; it disables all the others. Dispose then
 * either enables every filter or disables every filter, depending on that same flag. The filter
 * list is SecurityManager._sbyFilters, keyed by entity type name. Init and Dispose must alternate,
 * because a second Init before Dispose throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL.Security
{
    /// <summary>
    /// Временное отключение SBy-фильтров в сессии с восстановлением их состояния при Dispose
    /// </summary>
    public class NoSByFiltersActivator : IDisposable
    {
        private SecurityManager _sm;
        private bool _inProcess = false;
        private bool _sbyApplied;
        private INHibSessionHelper _ses;

        public void Init(SecurityManager sm, IReadOnlyCollection<Type> tps, bool sbyApplied)
        {
            if (_inProcess)
                throw new BLException("ExecWitoutSBy or ExecWithSByFilteredOnlyByType not reenter-able");

            _sm = sm;
            _ses = IocContainer.Get<INHibSessionHelper>();
            // The token is fetched lazily and at most once per call, so no token is requested when
            // every filter ends up disabled, for example when the type collection is null.
            int? token = null;
            int GetToken()
            {
                if (!token.HasValue)
                    token = _sm.GetTokenForCurrentContext();
                return token.Value;
            }
            foreach (var sby in SecurityManager._sbyFilters)
            {
                _sbyApplied = sbyApplied;
                if (tps != null && tps.Any(tp => tp.Name == sby.Key)
                    && _sbyApplied)
                    _ses.NhibSession.EnableFilter(sby.Value.Flt.FilterName).SetParameter(SByNhibFilter.SBY_FILTER_PARAM_NAME, GetToken());
                else
                    _ses.NhibSession.DisableFilter(sby.Value.Flt.FilterName);
            }

            _inProcess = true;
        }

        #region Interface IDisposable

        public void Dispose()
        {
            if (_inProcess == false)
                return;

            int? token = null;
            int GetToken()
            {
                if (!token.HasValue)
                    token = _sm.GetTokenForCurrentContext();
                return token.Value;
            }
            foreach (var sby in SecurityManager._sbyFilters)
            {
                if (_sbyApplied)
                    _ses.NhibSession.EnableFilter(sby.Value.Flt.FilterName).SetParameter(SByNhibFilter.SBY_FILTER_PARAM_NAME, GetToken());
                else
                    _ses.NhibSession.DisableFilter(sby.Value.Flt.FilterName);
            }
            _inProcess = false;
            _ses = null;
            _sm = null;
        }

        #endregion Interface IDispose
    }
}
