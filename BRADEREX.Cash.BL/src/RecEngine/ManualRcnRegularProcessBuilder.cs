/*
 * Builds a regular-mode manual reconciliation from a copy scheme id and confirmations, with no
 * other settings.
 */
#nullable enable

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnRegularProcessBuilder : ManualRcnProcessBuilderWithCopyScheme
    {
        public ManualRcnRegularProcessBuilder(long copySchemeId, ManRecConfirmations confirmations) : base(copySchemeId, confirmations, false)
        {
        }
    }
}
