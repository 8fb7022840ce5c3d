/*
 * Adds validation for availability conditions beyond the best-match rules. Code must be present,
 * non-empty and unique, and the rolling step set must be present and hold at least one step.
 */
using System;
using NHibernate.Validator.Cfg.Loquacious;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup
{
    public class AvailabilityConditionValidator : BestMatchTriangleValidator<AvailabilityCondition,Int64,Account2Cash>
    {
        #region Constructors

        public AvailabilityConditionValidator()
        {
            
            this.DefineUniqueIndex(x => x.Code);

            this.Define(x => x.Code).NotNullableAndNotEmpty();
            this.Define(x => x.RlSteps).NotNullableAndNotEmpty();
        }

        #endregion Constructors
      
	}
}
