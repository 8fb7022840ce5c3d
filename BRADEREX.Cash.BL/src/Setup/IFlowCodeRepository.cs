using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup;

public interface IFlowCodeRepository : IRepositoryExtended<FlowCode, int>
{
    /// <summary>
    /// Gets the flow codes by account and BTC.
    /// </summary>
    /// <param name="accountId">The account unique identifier.</param>
    /// <param name="btcId">The BTC unique identifier.</param>
    /// <returns></returns>
    int GetFlowCodeIdByBTC(long accountId, short btcId);
    /// <summary>
    /// Clears the cached BTC-to-flow-code lookup used by GetFlowCodeIdByBTC.
    /// </summary>
    void ClearBTC2FlowDictionary();
    string GetFlowCodesById(long entryId);
}
