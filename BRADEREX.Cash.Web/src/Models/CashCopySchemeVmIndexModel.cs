/*
 * Builds the default grid layout for read-only copy schemes. The constructor forwards its
 * arguments to the base model unchanged, and the view override registers the name, scheme type,
 * default flag and three copy flags as columns.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using MiroLin.BL.EntityConfiguration.Attributes;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{
    public class CashCopySchemeVmIndexModel : BaseReadOnlyModel<CashCopySchemeVM, long>
    {
        public CashCopySchemeVmIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException when given null, before any column is added. Columns are
        /// declared against the CopyScheme entity, appear in the order listed, and no sorting is
        /// registered here.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<CopyScheme, long>(entity => entity.Name);
            parametersView.AddColumn<CopyScheme, long>(entity => entity.CopySchemeType);
            parametersView.AddColumn<CopyScheme, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CopyScheme, long>(entity => entity.CopyUDFsWithSameName);
            parametersView.AddColumn<CopyScheme, long>(entity => entity.CopySepaInfo);
            parametersView.AddColumn<CopyScheme, long>(entity => entity.CopyNumber);
        }
    }
}
