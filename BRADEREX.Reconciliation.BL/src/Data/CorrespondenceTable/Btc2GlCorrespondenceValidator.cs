/*
 * Validates a correspondence. Code must be filled in and unique. The allowed number of map items
 * per row depends on IsForArAndMr: exactly one per side when it is set, at least one per side
 * otherwise. Either error is attached to the Correspondences collection, and a correspondence with
 * no rows passes both checks.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    /// <summary>
    /// Валидатор компонента Btc2GlCorrespondences
    /// </summary>
    public class Btc2GlCorrespondenceValidator : ValidationDefEx<Btc2GlCorrespondence>
    {
        public Btc2GlCorrespondenceValidator()
        {
            DefineUniqueIndex(x => x.Code);

            Define(e => e.Code).NotNullableAndNotEmpty();

            ValidateInstance.By((ent, validationContext) =>
            {
                var res = true;
                if (ent.IsForArAndMr)
                {

                    // For example, a row with two LeftMap items and one RightMap item fails here.
                    // The same row would pass when the flag is off.
                    if (ent.Correspondences.Any(t => t.LeftMap.Count != 1) || ent.Correspondences.Any(t => t.RightMap.Count != 1))
                    {
                        res = false;
                        validationContext.AddInvalid<Btc2GlCorrespondence, ISet<Btc2GlCorrespondenceRow>>(SR.Val_CorrespondenceOnlyOneAtBothSides, t => t.Correspondences);
                    }
                }
                else
                {
                    // IsNullOrEmpty fails a row whose map is null as well as one whose map is
                    // empty.
                    if (ent.Correspondences.Any(t => t.LeftMap.IsNullOrEmpty()) || ent.Correspondences.Any(t => t.RightMap.IsNullOrEmpty()))
                    {
                        res = false;
                        validationContext.AddInvalid<Btc2GlCorrespondence, ISet<Btc2GlCorrespondenceRow>>(SR.Val_CorrespondenceMinOneAtBothSide, t => t.Correspondences);
                    }
                }
                return res;
            });
        }
    }
}
