namespace BRADEREX.Cash.BL.Setup
{
    using JetBrains.Annotations;

    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Classe de mapping de l'entité.
    /// </summary>
    public class BreakdownRuleRollingStepNhibMap : RollingStepNhibMap<BreakdownRule>
    {
    }
}
