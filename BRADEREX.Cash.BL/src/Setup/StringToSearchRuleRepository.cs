/*
 * Best-match triangle repository for StringToSearchRule with long keys and Account2Cash, exposed
 * as IStringToSearchRuleRepository.
 */
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Setup
{
    public class StringToSearchRuleRepository : BestMatchTriangleRepository<StringToSearchRule, long, Account2Cash>, IStringToSearchRuleRepository
    {
    }
}
