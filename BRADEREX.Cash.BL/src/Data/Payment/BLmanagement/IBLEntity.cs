/*
 * Marks an entity that exposes a settable IsInitialized flag.
 */
namespace BRADEREX.Cash.BL.Data.Payment.BLmanagement
{
    public interface IBLEntity
    {
        bool IsInitialized { get; set; }
    }
}
