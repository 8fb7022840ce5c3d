/*
 * Maps a manual reconciliation mode to a new builder for that mode. targetCfId is passed on only
 * in Keep mode, and confirmations default to None. RecByReplace and any other unmapped mode throw
 * NotImplementedException here, although ManualRcnProcessFactory does build a process for
 * RecByReplace.
 */
using System;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnProcessBuilderFactory : IManualRcnProcessBuilderFactory
    {
        public IManualRcnProcessBaseBuilderWithCopyScheme GetInstance(ManRecMode mode, long copySchemeId, long targetCfId, ManRecConfirmations confirmationFlags = ManRecConfirmations.None)
        {
            switch (mode)
            {
                case ManRecMode.Regular:
                    return new ManualRcnRegularProcessBuilder(copySchemeId, confirmationFlags);
                case ManRecMode.Breakdown:
                    return new ManualRcnBreakdownProcessBuilder(copySchemeId, confirmationFlags);
                case ManRecMode.Keep:
                    return new ManualRcnKeepProcessBuilder(copySchemeId, targetCfId, confirmationFlags);
                case ManRecMode.Creation:
                    return new ManualRcnByCreationProcessBuilder(copySchemeId, confirmationFlags);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
