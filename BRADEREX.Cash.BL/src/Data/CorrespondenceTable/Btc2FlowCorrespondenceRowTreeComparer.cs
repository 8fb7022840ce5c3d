/*
 * Builds the main sort group for Btc2Flow correspondence rows in the entity tree: the base group's
 * properties first, then the generation and reconciliation flags, correspondence type, fee flag
 * and discrepancy settings.
 */
namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    using System;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityTree;

    public class Btc2FlowCorrespondenceRowTreeComparer : BaseSingleCorrespondenceTableTreeComparer<Btc2FlowCorrespondenceRow, Btc2FlowCorrespondence, BRADEREX.GeneralSetup.BL.BnkStatementType, Setup.FlowCode>
    {
        #region Base Overrides

        protected override void ConfigureMainGrp(EntityTreeSortGroup<Btc2FlowCorrespondenceRow> mainGrp)
        {
            // The null check runs before the base call, so a null group fails here with an
            // ArgumentNullException naming mainGrp.
            if (mainGrp == null)
            {
                throw new ArgumentNullException(nameof(mainGrp));
            }

            // The base properties are added first, and these seven are appended after them.
            base.ConfigureMainGrp(mainGrp);
            mainGrp.AddProperty(e => e.ApplicableInGen);
            mainGrp.AddProperty(e => e.ApplicableInRec);
            mainGrp.AddProperty(e => e.CorrespondenceType);
            mainGrp.AddProperty(e => e.GenerateFee);
            mainGrp.AddProperty(e => e.DiscrCurrency);
            mainGrp.AddProperty(e => e.DiscrAmount);
            mainGrp.AddProperty(e => e.DiscrIsPercentage);
        }

        #endregion
    }
}
