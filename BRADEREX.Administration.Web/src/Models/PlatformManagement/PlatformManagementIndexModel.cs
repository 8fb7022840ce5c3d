/*
 * Gives the platform management card a read-only model keyed by int. It only passes the path
 * suffix and context filters to the base, and adds no columns or sorting.
 */
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.PlatformManagement
{
    public class PlatformManagementIndexModel : BaseReadOnlyModel<PlatformManagementVM, int>
    {
        public PlatformManagementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }
}
