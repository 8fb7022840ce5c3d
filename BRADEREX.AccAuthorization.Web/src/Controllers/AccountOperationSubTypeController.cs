/*
 * Shows AccountOperationSubType entities, keyed by int, through a read-only controller whose
 * behaviour comes entirely from its generic base. The index model picks the grid columns, and the
 * card model is set up by AccountOperationSubTypeVmConfigurator. The grid helper reaches the base
 * wrapped in Lazy, so it is built only when its Value is first read.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Setup;
using JetBrains.Annotations;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class AccountOperationSubTypeController : BaseReadOnlyWithExtentionsController<
        AccountOperationSubType,
        int,
        AccountOperationSubTypeIndexModel,
        ConfiguredCardModel<AccountOperationSubTypeVmConfigurator>,
        AllRights>
    {
        /// <summary>
        /// The constructor only forwards the lazily created grid helper to the base.
        /// </summary>
        public AccountOperationSubTypeController(Lazy<IBaseGridControllerHelper<AccountOperationSubType, int>> gridControllerHelper) 
            : base(gridControllerHelper)
        {
        }
    }

    public class AccountOperationSubTypeIndexModel : BaseReadOnlyModel<AccountOperationSubType, int>
    {
        public AccountOperationSubTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The predefined grid view adds just the Description column, and a null parameters object
        /// is rejected with ArgumentNullException before any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView([NotNull] EntityViewParameters parametersView)
        {
            if (parametersView == null)
            { throw new ArgumentNullException(nameof(parametersView)); }

            parametersView.AddColumn<AccountOperationSubType, int>(entity => entity.Description);
        }
    }
}
