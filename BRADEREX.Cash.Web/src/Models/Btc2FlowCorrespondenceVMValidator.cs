/*
 * Registers a single rule through VMvalidation.ByForPresentationOnly that fails the view model
 * when any row in either of its two row lists, reconciliation or generation, lacks a left or a
 * right mapping.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Constraints;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    public class Btc2FlowCorrespondenceVMValidator : ValidationDefEx<Btc2FlowCorrespondenceVM>
    {
        public Btc2FlowCorrespondenceVMValidator()
        {
            VMvalidation.ByForPresentationOnly<Btc2FlowCorrespondenceVM>(ValidateInstance, (ent, validationContext) =>
            {
                bool ret = true;
                // Each getter call builds a fresh set from Correspondences; one row with an empty
                // side fails the whole list, while an empty list passes.
                if (ent.Correspondences1.Any(t => t.LeftMap.IsNullOrEmpty()) || ent.Correspondences1.Any(t => t.RightMap.IsNullOrEmpty()))
                {
                    ret = false;
                    // The message is attached to its own list, and the second check still runs, so
                    // both lists can report errors at once.
                    validationContext.AddInvalid<Btc2FlowCorrespondenceVM, ISet<Btc2FlowCorrespondenceRow>>(SR.Val_CorrespondenceMinOneAtBothSide, t => t.Correspondences1);
                    
                }
                if (ent.Correspondences2.Any(t => t.LeftMap.IsNullOrEmpty()) || ent.Correspondences2.Any(t => t.RightMap.IsNullOrEmpty()))
                {
                    ret = false;
                    validationContext.AddInvalid<Btc2FlowCorrespondenceVM, ISet<Btc2FlowCorrespondenceRow>>(SR.Val_CorrespondenceMinOneAtBothSide, t => t.Correspondences2);

                }
                return ret;
            });
        }
    }
}
