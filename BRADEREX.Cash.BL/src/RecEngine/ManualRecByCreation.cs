/*
 * Holds the parameters and builder for reconciliation by creation. Each RcnByCreationParams entry
 * carries a flow code, a budget code and an index. The builder passes true as the third base
 * argument and defaults grouping to Exact. Its setters for flow codes and the preview flag return
 * the same instance, so they can be chained after construction.
 */
using BRADEREX.Cash.BL.Data;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class RcnByCreationParams
    {
        public string FlowCode { get; set; }
        public string BudgetCode { get; set; }
        public int Index { get; set; }
    }


    public sealed class ManualRcnByCreationProcessBuilder : ManualRcnProcessBuilderWithCopyScheme
    {
        public bool IsPreview { get; private set; }
        public IReadOnlyList<RcnByCreationParams> FlowCodes { get; private set; }

        public RecCreationGroupingType GroupingType { get; }

        public ManualRcnByCreationProcessBuilder(long copySchemeId, ManRecConfirmations confirmations, RecCreationGroupingType groupingType = RecCreationGroupingType.Exact)
            : base(copySchemeId, confirmations, true)
        {
            this.GroupingType = groupingType;
        }
        public ManualRcnByCreationProcessBuilder SetFlowCodes(IReadOnlyList<RcnByCreationParams> flowCodes)
        {
            // The list reference is stored as given, and null is accepted.
            FlowCodes = flowCodes;
            return this;
        }

        public ManualRcnByCreationProcessBuilder SetIsPreview(bool isPreview)
        {
            IsPreview = isPreview;
            return this;
        }
    }
}
