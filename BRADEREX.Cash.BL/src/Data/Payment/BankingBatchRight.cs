/*
 * Declares the rights for banking batches and registers them for the repository through
 * BankingBatchRightDef.
 */
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region BankingBatchRights

    [ClassId("1B3ED726-53F2-43C4-946D-4933F24D8EAD")]
    public class BankingBatchRights : ReadEntityAndCommentRights<BankingBatch>
    {
        public override string NodeName => SR.BankingBatch;

        /// <summary>
        /// Shared by all instances; Update and Create are reported as always denied for batches.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _alwaysDeniedRights = new ISimpleRight[] { UpdateRight.Inst, CreateRight.Inst };

        
        /// <summary>
        /// Filled on the first read of ManageByUserRights and then reused by every instance.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;

        /// <summary>
        /// Combines the base class's user-managed rights with DeleteRight. The base list is read
        /// only on the first call, because the result is cached in the static field.
        /// </summary>
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights =>
            _manageByUserRights
            ?? (_manageByUserRights =
                    FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights,
                                                            DeleteRight.Inst)
               );

        public override IReadOnlyCollection<ISimpleRight> AlwaysDeniedRights => _alwaysDeniedRights;
    }
    #endregion
    #region RepositoryFunctionalRightDef

    public class BankingBatchRightDef : RepositoryFunctionalRightDef<BankingBatch, long, IRepositoryExtended<BankingBatch, long>, BankingBatchRights>
    {
    }

    #endregion
}
