/*
 * Rejects a report whose main entity or code is null or empty, and requires its code to be unique.
 */
using MiroLin.BL.Validation;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    public class RcnBsdReportValidator : ValidationDefEx<RcnBsdReport>
    {
        public RcnBsdReportValidator()
        {
            Define(x => x.MainEntity).NotNullableAndNotEmpty();
            Define(x => x.Code).NotNullableAndNotEmpty();
            DefineUniqueIndex(x => x.Code);
        }
    }

}
