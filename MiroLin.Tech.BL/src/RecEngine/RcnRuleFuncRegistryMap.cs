/*
 * Registers AutoMapper same-type maps so RcnRuleFunc and RcnRuleFuncParam objects can be copied
 * member by member.
 */
namespace MiroLin.Tech.BL.RecEngine
{
    using global::AutoMapper;

    public class RcnRuleFuncRegistryMap : Profile
    {
        public RcnRuleFuncRegistryMap()
        {
            CreateMap<RcnRuleFunc, RcnRuleFunc>();
            CreateMap<RcnRuleFuncParam, RcnRuleFuncParam>();
        }
    }
}
