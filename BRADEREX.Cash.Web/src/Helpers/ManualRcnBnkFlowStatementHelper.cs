/*
 * Declares the persistence mapping and filter validator for the manual reconciliation statement;
 * both take all their behaviour from their base classes.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;


namespace BRADEREX.Cash.Web.Helpers
{
    public class ManualRcnBnkFlowStatementNHibMap : BnkFlowBaseStatementNhibMap<ManualRcnBnkFlowStatement>
    {

    }

    /// <summary>
    /// The suffix "*" makes this validator apply to any entity path suffix.
    /// </summary>
    [FilterValidatorApplicabilityAttribute(EntityId = "4A01C304-C8ED-41C4-984D-8F97D4FC3D2F", EntityPathSuffix = "*")]
    public class ManualRcnBnkFlowStatementValidator : BnkGLBaseStatementFilterValidator
    {

    }
}
