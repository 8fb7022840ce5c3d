/*
 * Builds an automatic balancing service bound to one set of settings.
 */
namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public interface IAutomaticBalancingServiceFactory
    {
        IAutomaticBalancingService Create(AutomaticBalancingSettings settings);
    }
}
