namespace BRADEREX.Cash.BL.Setup
{
    using MiroLin.BL.Localization;
    using MiroLin.Tools;

    /// <summary>
    /// Class representing a step in breakdown rule.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("EC995B52-FA75-4B11-9A74-A1A0FCF24E7C")]
    public class BreakdownRuleRollingStep : RollingStep<BreakdownRule>
    {
        /// <summary>
        /// Gets or sets the percentage.
        /// </summary>
        public virtual decimal Percentage { get; set; }
    }
}
