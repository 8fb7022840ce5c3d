using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Intercompany
{
    /// <summary>
    /// NH repository of <see cref="IntercoFlowsGenerationRule"/>.
    /// </summary>
    public class IntercoFlowsGenerationRuleRepository : RepositoryExtended<IntercoFlowsGenerationRule, long>
    {
    }
}
