/*
 * Declares builders that carry confirmation flags and a copy scheme id, and a factory that returns
 * such a builder for a mode, copy scheme id, targetCfId and flags that default to None.
 */
namespace BRADEREX.Cash.BL.RecEngine
{
    public interface IManualRcnProcessBaseBuilder
    {
        ManRecConfirmations ConfirmationFlags { get; }
    }
    public interface IManualRcnProcessBaseBuilderWithCopyScheme : IManualRcnProcessBaseBuilder
    {
        long CopySchemeId { get; }
        void SetCopySchemeId(long copySchemeId,bool isGeneration);
    }

    public interface IManualRcnProcessBuilderFactory
    {
        IManualRcnProcessBaseBuilderWithCopyScheme GetInstance(ManRecMode mode, long copySchemeId, long targetCfId , ManRecConfirmations confirmationFlags = ManRecConfirmations.None);
    }
}
