/*
 * Declares a factory that returns a manual reconciliation process for a mode and a builder.
 */
namespace BRADEREX.Cash.BL.RecEngine
{
    public interface IManualRcnProcessFactory
    { 
        IManualRcnProcess GetInstance(ManRecMode mode, IManualRcnProcessBaseBuilderWithCopyScheme builder);
    }
}
