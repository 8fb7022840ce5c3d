/*
 * Builds AutomaticBalancingService instances that all share the one injected proposal amount
 * service, each with its own settings.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public class AutomaticBalancingServiceFactory: IAutomaticBalancingServiceFactory
    {
        private readonly IProposalAmountService _proposalAmountService;

        public AutomaticBalancingServiceFactory(IProposalAmountService proposalAmountService)
        {
            _proposalAmountService = proposalAmountService;
        }

        /// <summary>
        /// Each call returns a new service; null settings make the service constructor throw
        /// ArgumentNullException.
        /// </summary>
        public IAutomaticBalancingService Create(AutomaticBalancingSettings settings)
        {
            return new AutomaticBalancingService(_proposalAmountService, settings);
        }
    }
}
