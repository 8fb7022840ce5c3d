/*
 * Creates the process object for a manual reconciliation mode from an already built builder. Mode
 * and builder are not checked against each other here; ManualRcnBreakdownProcess, for one, rejects
 * a non-null builder of the wrong type with ArgumentException. Unmapped modes throw
 * NotImplementedException.
 */
using System;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnProcessFactory : IManualRcnProcessFactory
    {
        public IManualRcnProcess GetInstance(ManRecMode mode, IManualRcnProcessBaseBuilderWithCopyScheme builder)
        {
            switch (mode)
            {
                case ManRecMode.Regular:
                    return new ManualRcnRegularProcess(builder);
                case ManRecMode.Breakdown:
                    return new ManualRcnBreakdownProcess(builder);
                case ManRecMode.Keep:
                    return new ManualRcnKeepProcess(builder);
                case ManRecMode.Creation:
                    return new ManualRcnByCreationProcess(builder);
                case ManRecMode.RecByReplace:
                    return new ManualRcnByReplaceProcess(builder);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
