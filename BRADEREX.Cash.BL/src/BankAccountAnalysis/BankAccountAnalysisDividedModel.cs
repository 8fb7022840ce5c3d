/*
 * Analysis model for a whole interval, together with its per-period sub-models. An empty sub-model
 * list means the interval was not split.
 */
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankAccountAnalysisDividedModel : BankAccountAnalysisModel
    {
        public IList<BankAccountAnalysisModel> SubModels { get; }

        public BankAccountAnalysisDividedModel(BankAccountAnalysisModel mainModel, IList<BankAccountAnalysisModel> subModels) : base(mainModel)
        {
            SubModels = subModels;
        }
    }
}
