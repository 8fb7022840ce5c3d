namespace BRADEREX.Cash.BL.RecEngine
{
    /// <summary>A copy-scheme step that first checks the matched entries together and then updates each matched pair.</summary>
    public interface IReconciliationUpdateWithCheck : IReconciliationCheck, IReconciliationUpdate
    {
    }
}
