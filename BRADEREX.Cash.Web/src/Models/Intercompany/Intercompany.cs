/*
 * Maps intercompany transactions between their entities and view models, and sets up three
 * read-only grids: interco charts, the companies in a chart, and chart links. When an entity is
 * mapped to a view model, the virtual route is rebuilt from the entity's cash flows by walking
 * each adjacent pair of company ids in the stored route. When a view model is mapped back, the
 * route is taken from the chart model if it has one, and the virtual route is joined from the
 * selected virtual accounts. The index models each supply default columns and, for two of them,
 * quick filters.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.BL.AutoMapper;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    /// <summary>
    /// Hooks into the profile after it is initialized and adds route handling to both mapping
    /// directions.
    /// </summary>
    public class IntercoVMProfileExtension<TEntity, TId, TViewModel, TProperties> : ProfileExtensionBase<TEntity, TId, TViewModel, IEntityFunctionalExtension<TEntity, TId>>
    where TEntity : CashFlowsGenerator, IEntity<TId>, IBaseTransactionProperties<TProperties> where TViewModel : TEntity, IViewModel, IIntercoVM where TProperties : TransactionProperties, IInterco, new()
    {
        #region IProfileExtension
        public override void OnAfterInitialize(ProfileBase<TEntity, TViewModel> profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            // VirtualAccs is not copied member by member. Instead, after mapping, the view model's
            // VirtualRoute is recomputed from the entity.
            profile.MapSourceToDest.ForMember(s => s.VirtualAccs, m => m.Ignore()).AfterMap((e, vm) => ((IInterco)vm.Properties).VirtualRoute = ToVirtualRoute(e));
            // These run after AutoMapper has copied members, so they overwrite whatever Route and
            // VirtualRoute were copied from the view model.
            profile.MapDestToSource.AfterMap((vm, e) =>
            {
                ((IInterco)e.Properties).Route = ToRoute(vm);
                ((IInterco)e.Properties).VirtualRoute = ToVirtualRoute(vm);
            });
        }
        #endregion

        #region Auxiliarry
        /// <summary>
        /// A non-empty chart model route wins over the route already in the properties. For
        /// example, properties "1;2" with chart route "3;4" gives "3;4". A null ChartModel or an
        /// empty chart route keeps "1;2".
        /// </summary>
        private static string ToRoute(TViewModel vm)
        {
            string rt = (vm.Properties as IInterco).Route;

            if (!string.IsNullOrEmpty(vm.ChartModel?.Route))
            {
                rt = vm.ChartModel.Route;
            }

            return rt;
        }

        /// <summary>
        /// A null list gives null. An empty list gives an empty string. The accounts ["A","B"] give
        /// "A;B".
        /// </summary>
        private static string ToVirtualRoute(TViewModel src)
        {
            if (src.VirtualAccs == null)
            {
                return null;
            }

            return string.Join(";", src.VirtualAccs);
        }

        /// <summary>
        /// Builds one "from#to" pair of account codes for each hop between consecutive companies in
        /// the route.
        /// </summary>
        private static string ToVirtualRoute(TEntity src)
        {
            string entVirtRoute = (src.Properties as IInterco).VirtualRoute;
            // если движений по счетам нет или маршрут отсутствует, то используем VirtualRoute из свойств
            if (src.CashFlows.Count == 0 || string.IsNullOrEmpty((src.Properties as IInterco).Route))
            {
                return entVirtRoute;
            }
            
            // Route ids may be separated by ',' or ';'. Each id is trimmed and parsed with the
            // invariant culture, so "10, 20;30" becomes [10,20,30]. A token that is not an integer
            // throws.
            int[] cmpIds = (src.Properties as IInterco).Route.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromInvariantString(s.Trim())).ToArray();
            List<string> virtAccList = new List<string>();
            // Stops one short of the end, so n ids give n-1 pairs. A route with a single id yields
            // an empty string.
            for (int i = 0; i < cmpIds.Length - 1; i++)
            {
                // The from side is a flow on an account owned by company i whose interco account
                // points to company i+1. The to side is the reverse of that match.
                var cfFromAcc = src.CashFlows.FirstOrDefault(x => x.Account.Master.AccOwner.Id == cmpIds[i] && x.Account.GetIntercoAccount()?.RelatedCmp?.Id == cmpIds[i + 1]);
                var cfToAcc = src.CashFlows.FirstOrDefault(x => x.Account.Master.AccOwner.Id == cmpIds[i + 1] && x.Account.GetIntercoAccount()?.RelatedCmp?.Id == cmpIds[i]);
                // If no flow matches, that side becomes empty, because concatenating a null string
                // gives "". For the route 10;20 with accounts X and Y, the result is "X#Y". With
                // no matching to-flow, it is "X#".
                virtAccList.Add((cfFromAcc?.Account.Master.Code) + '#' + (cfToAcc?.Account.Master.Code));
            }
            return string.Join(";", virtAccList);
        }
        #endregion
    }

    /// <summary>
    /// Read-only grid of interco charts.
    /// </summary>
    public class IntercoChartIndexModel : BaseReadOnlyModel<IntercoChartVM, long> {
        #region Ctor
        public IntercoChartIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
        #endregion

        #region Help methods
        /// <summary>
        /// Shows code, description, default currency, the chart's companies as a detail, and a
        /// count of comments. Rows are sorted by code ascending.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<IntercoChart, long>(entity => entity.Code);
            parametersView.AddColumn<IntercoChart, long>(entity => entity.Description);
            parametersView.AddColumn<IntercoChart, long>(entity => entity.DefaultCcy.Id);
            parametersView.AddDetail<IntercoChart, long>(entity => entity.Companies, 0);
            parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
            parametersView.AddSorting<IntercoChart, long>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }
            // Code gets a contains filter that starts with no text, and default currency gets a
            // filter as well.
            parametersFilter.AddFilter<IntercoChart, long>(entity => entity.Code, FilterOperator.Contains, string.Empty);
            parametersFilter.AddFilter<IntercoChart, long>(entity => entity.DefaultCcy);
        }
        #endregion
    }
    
        /// <summary>
        /// Read-only grid of the companies in a chart. Every column reads through the related Cmp.
        /// </summary>
        public class IntercoChartCmpIndexModel : BaseReadOnlyModel<IntercoChartCmp, long>
    {
        #region Ctor
        public IntercoChartCmpIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
        #endregion

        #region Help methods
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<IntercoChartCmp, long>(entity => entity.Cmp.Code);
            parametersView.AddColumn<IntercoChartCmp, long>(entity => entity.Cmp.Description);
            parametersView.AddColumn<IntercoChartCmp, long>(entity => entity.Cmp.Country.Id);
        }
        #endregion
    }

    /// <summary>
    /// Read-only grid of chart links, shown by their end codes.
    /// </summary>
    public class IntercoChartLinkIndexModel : BaseReadOnlyModel<IntercoChartLink, long>
    {
        #region Ctor
        public IntercoChartLinkIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {

        }
        #endregion

        #region Help methods
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<IntercoChartLink, long>(entity => entity.From.Code);
            parametersView.AddColumn<IntercoChartLink, long>(entity => entity.To.Code);
        }

        /// <summary>
        /// Filters on the codes at both ends of a link.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }
            parametersFilter.AddFilter<IntercoChartLink, long>(entity => entity.From.Code);
            parametersFilter.AddFilter<IntercoChartLink, long>(entity => entity.To.Code);
        }
        #endregion
    }
}
