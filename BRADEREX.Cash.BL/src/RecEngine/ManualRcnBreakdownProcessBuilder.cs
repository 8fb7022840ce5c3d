
/*
 * Builder for breakdown-mode processes, passing the copy scheme id and confirmations to its base
 * with false as the third argument.
 */
namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnBreakdownProcessBuilder : ManualRcnProcessBuilderWithCopyScheme
    {
        public ManualRcnBreakdownProcessBuilder(long copySchemeId, ManRecConfirmations confirmations)
            : base(copySchemeId, confirmations, false)
        {

        }
    }
}
