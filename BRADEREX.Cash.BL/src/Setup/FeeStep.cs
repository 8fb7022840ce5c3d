/*
 * Generic base for fee steps, which are owned entities with an optional ceiling, plus a validator
 * shared by all step types. It checks that any ceiling is above the default value of its type.
 * TCeiling is limited to comparable value types so the ceiling can be nullable and compared.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    public abstract class FeeStep<TId, TOwner, TCeiling> : CmpPsevdoOwned<TId, TOwner>,
                                                           Cash.BL.Helpers.IStepWithCeiling<TCeiling>

        where TId : IEquatable<TId>
        where TCeiling : struct, IComparable
    {
        #region Nhib: Properties

        /// <summary>
        /// Потолок шага. Если он не указан, то это последний шаг.
        /// </summary>
        public virtual TCeiling? Ceiling { get; set; }

        #endregion
    }

    public class StepValidator<T, TCeiling> : MiroLin.BL.Validation.ValidationDefEx<T>
        where T : class, Cash.BL.Helpers.IStepWithCeiling<TCeiling>
        where TCeiling : struct, IComparable
    {
        public StepValidator()
        {
            // default(TCeiling) is zero for numeric types such as decimal, so a ceiling must be
            // positive.
            this.DefineComparison(e => e.Ceiling).Compare(Relation.GreaterThan, default(TCeiling));
        }
    }
}
