/*
 * Holds the copy scheme id and the confirmation flags for a manual reconciliation process. A zero
 * id is replaced by the default generation or reconciliation scheme, which is read from the
 * repository resolved through the IoC container.
 */
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Cash.BL.Data;

using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnProcessBuilderWithCopyScheme : IManualRcnProcessBaseBuilderWithCopyScheme
    {

        public ManualRcnProcessBuilderWithCopyScheme(long copySchemeId, ManRecConfirmations confirmations, bool isGeneration = false)
        {
            ConfirmationFlags = confirmations;
            SetCopySchemeId(copySchemeId, isGeneration);
        }

        public long CopySchemeId { get; private set; }

        public void SetCopySchemeId(long copySchemeId, bool isGeneration)
        {
            this.CopySchemeId = copySchemeId == 0 ? SetDefaultCopySchemeId(isGeneration) : copySchemeId;
        }

        public static long SetDefaultCopySchemeId(bool isGeneration)
        {
            var copySchemeRepository = MiroLin.BL.IocContainer.Get<ICopySchemeRepository>();
            var copyType = isGeneration ? CopySchemeType.Generation : CopySchemeType.Reconciliation;
            // When no default scheme exists this returns 0, so CopySchemeId can still be 0 after
            // SetCopySchemeId.
            return copySchemeRepository.GetDefaultCopySchemeByType(copyType)?.Id ?? 0;
        }

        public ManRecConfirmations ConfirmationFlags { get; }
    }
}
