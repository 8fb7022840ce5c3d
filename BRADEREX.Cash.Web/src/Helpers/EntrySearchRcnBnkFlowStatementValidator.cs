/*
 * Filter validator bound by attribute to one entity id and every path suffix; it accepts every
 * filter, always returning true with a null message.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Helpers
{
    [FilterValidatorApplicability(EntityId = "4A01C304-C8ED-41C4-984D-8F97D4FC3D23", EntityPathSuffix = "*")]
    public class EntrySearchRcnBnkFlowStatementValidator : IFilterValidator
    {
        public bool Validate(EntityFilterParameters filter, out string message)
        {
            message = null;
            return true;
        }
    }
}
