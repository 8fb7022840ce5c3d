/*
 * Index model for bank groups that only binds the shared group index base to BankGroup, with Bank
 * as the member type and int keys, and passes its constructor arguments straight through.
 */
using BRADEREX.GeneralSetup.Web.Models.GroupsBase;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.GeneralSetup.Web.Models.BankGroup
{
    public class BankGroupIndexModel: GroupBaseIndexModel<BRADEREX.GeneralSetup.BL.BankGroup, BL.Bank, int>
    {
        public BankGroupIndexModel(
            string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }
}
