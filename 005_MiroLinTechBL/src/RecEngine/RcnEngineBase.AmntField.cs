using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    public partial class RcnEngineBase<TEnt1, TId1, TEnt2, TId2, TProcess, TProc2Rule, TProcessPrms, TProcess2Params, TRule, TPrm, TRes, TEnt1Link, TEnt2Link, TStatistics, TAccount, TElement>
    {
        /// <summary>The column of the rule's working table that holds the amount compared for a side (side 1: the bank amount).</summary>
        protected virtual string GetAmntFieldName(bool isEnt1, RuleType ruleType) => isEnt1 ? "CrBnkAmnt" : "CrBnkAmnt2";
    }
}
