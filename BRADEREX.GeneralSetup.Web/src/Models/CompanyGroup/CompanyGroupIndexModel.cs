/*
 * Index model for company groups. It reuses the shared group index model with company as the
 * member type and int keys, and the constructor only forwards its arguments.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.Web.Models.GroupsBase;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.CompanyGroup
{
    public class CompanyGroupIndexModel : GroupBaseIndexModel<BRADEREX.GeneralSetup.BL.CompanyGroup, BRADEREX.GeneralSetup.BL.Company, int>
    {
        public CompanyGroupIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }
    }
}
