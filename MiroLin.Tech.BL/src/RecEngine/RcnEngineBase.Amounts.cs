namespace MiroLin.Tech.BL.RecEngine
{
    public partial class RcnEngineBase<TEnt1, TId1, TEnt2, TId2, TProcess, TProc2Rule, TProcessPrms, TProcess2Params, TRule, TPrm, TRes, TEnt1Link, TEnt2Link, TStatistics, TAccount, TElement>
    {
        /// <summary>The compared amount column of a side for a kind of rule (the modules name their second sides' columns).</summary>
        protected virtual string GetAmntFieldName(bool isEnt1, RuleType ruleType) => isEnt1 ? "CrBnkAmnt" : "CrBnkAmnt2";

        /// <summary>Whether the account's two sides are booked in opposite directions (bank credit against book debit).</summary>
        protected virtual bool IsOppositeAccDirection(string accId) => false;
    }
}
