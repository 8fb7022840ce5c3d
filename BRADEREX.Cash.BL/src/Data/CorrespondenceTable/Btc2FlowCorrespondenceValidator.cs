/*
 * Validates a Btc2FlowCorrespondence. Its Code must be non-empty and unique. Each of its rows
 * typed as Generation must map to one or two flow codes, and when there are two they must have
 * different, defined directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public class Btc2FlowCorrespondenceValidator : ValidationDefEx<Btc2FlowCorrespondence>
    {
        public Btc2FlowCorrespondenceValidator()
        {
            DefineUniqueIndex(x => x.Code);
            Define(e => e.Code).NotNullableAndNotEmpty();
            ValidateInstance.By((ent, validationContext) =>
            {
                var isValid = true;

                // Each Generation row's RightMap is checked on its own, so several bad rows add
                // several messages of the same kind.
                foreach (var rowsForCorrespondenceType in from c in ent.Correspondences
                                                          where c.CorrespondenceType == CorrespondenceType.Generation
                                                          select c.RightMap)
                {
                    if (rowsForCorrespondenceType.Count < 1 || rowsForCorrespondenceType.Count > 2)
                    {
                        isValid = false;
                        validationContext.AddInvalid<Btc2FlowCorrespondence, ISet<Btc2FlowCorrespondenceRow>>(
                            SR.Val_QuantityOfFlowCodesFrom1to2, t => t.Correspondences);
                    }


                    if (rowsForCorrespondenceType.Count == 2)
                    {
                        var first = rowsForCorrespondenceType.FirstOrDefault();
                        var last = rowsForCorrespondenceType.LastOrDefault();

                        // Two flow codes must point in different directions and neither may be
                        // Undefined. Example: two codes with the same direction fail, and so does
                        // a pair where one direction is Undefined.
                        if (first.FlowSubcategory.Direction == last.FlowSubcategory.Direction
                            || first.FlowSubcategory.Direction == GeneralSetup.BL.TrxDirection.Undefined
                            || last.FlowSubcategory.Direction == GeneralSetup.BL.TrxDirection.Undefined)
                        {
                            isValid = false;
                            validationContext.AddInvalid<Btc2FlowCorrespondence, ISet<Btc2FlowCorrespondenceRow>>(
                                SR.Val_TwoFlowCodesWithDifferentDirections, t => t.Correspondences);
                        }
                    }
                }

                return isValid;
            });
        }
    }
}
