/*
 * A discrepancy reports whether it is appropriate and whether it was communicated.
 */
namespace BRADEREX.Cash.BL.ClaimLetters
{
    public interface IDiscrepancy
    {
        bool IsAppropriate { get; }

        bool IsCommunicated { get; }
    }
}
