/*
 * Repository contract for string-to-search rules that are best-matched by cash account.
 */
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup;

public interface IStringToSearchRuleRepository : IBestMatchTriangleRepository<StringToSearchRule, long, Account2Cash>
{
}
