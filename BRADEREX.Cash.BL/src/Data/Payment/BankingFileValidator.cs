/*
 * Requires FileId to be unique across banking files and at least 1, so a repeated FileId, or a
 * file left at the default 0, fails validation.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Validation;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region BankingFileValidator

    public class BankingFileValidator : ValidationDefEx<BankingFile>
    {
        public BankingFileValidator()
        {
            DefineUniqueIndex(x => x.FileId);
            Define(e => e.FileId).GreaterThanOrEqualTo(1);
        }
    }

    #endregion
}
