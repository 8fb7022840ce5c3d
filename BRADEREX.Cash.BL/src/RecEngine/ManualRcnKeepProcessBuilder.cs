/*
 * Carries the copy scheme, the confirmations and the id of the cash flow that keep-mode
 * reconciliation adjusts. SetTargetCfId replaces that id and returns the same builder.
 */
#nullable enable

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnKeepProcessBuilder : ManualRcnProcessBuilderWithCopyScheme
    {
        public long TargetCfId { get; private set; }

        public ManualRcnKeepProcessBuilder(long copySchemeId, long targetCfId, ManRecConfirmations confirmations) : base(copySchemeId, confirmations, false)
        {
            TargetCfId = targetCfId;
        }

        public ManualRcnKeepProcessBuilder SetTargetCfId(long id)
        {
            TargetCfId = id;
            return this;
        }
    }
}
