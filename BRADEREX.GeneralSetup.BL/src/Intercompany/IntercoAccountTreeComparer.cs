/*
 * Sorts IntercoAccount entries in an entity tree using the base main group for company accounts,
 * and then adds RelatedCmp as a further sort property.
 */
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using System;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{

    public class IntercoAccountTreeComparer : AccountBaseCompanyTreeComparer<IntercoAccount>
    {

        protected override void ConfigureMainGrp(EntityTreeSortGroup<IntercoAccount> mainGrp)
        {
            // The check runs before the base call, so a null group never reaches the base
            // configuration.
            if (mainGrp == null) {
                throw new ArgumentNullException("mainGrp");
            }
            base.ConfigureMainGrp(mainGrp);
            // Added after the base properties, so the related company comes after them in the
            // group.
            mainGrp.AddProperty(e => e.RelatedCmp);
        }
    }
}
