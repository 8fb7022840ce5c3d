namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Class validating the breakdown rule entity.
    /// </summary>
    public class BreakdownRuleRollingStepValidator : RollingStepValidatorBase<BreakdownRuleRollingStep, BreakdownRule>
    {
    }
}
