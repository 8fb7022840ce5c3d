/*
 * Configures the card for an employee delegation: delegator, delegatee, description and notes in a
 * general group, and start and end dates in a parameters group. Both employee lookups are narrowed
 * by id lists held in hidden properties of the same view model, and the delegatee list also
 * excludes the chosen delegator.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.EmployeeDelegations
{
    public class EmployeeDelegationsVmConfigurator : VMConfigurator<EmployeeDelegationsVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            var generalPropertyGroup = new PropertyGroup(() => SR.General);
            var parametersGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.Paramaters);
            // Post-incremented: Delegator 0, Delegatee 1, Description 2; Notes takes 3 without
            // incrementing, so StartDate also gets 3 and EndDate 4, with Notes and StartDate in
            // different groups.
            var groupOrder = 0;
            // Offers only employees whose Id is in DelegatorIds; the one-way relation keys on
            // Delegator.Id and builds element names from Entity_ plus each property name, so
            // renaming DelegateeIds, EmployeeRelation or Delegator changes those strings.
            DefineOrdered(e => e.Delegator).SetGroup((generalPropertyGroup)).SetPropertyOrder(groupOrder++).SetRequired(true).SetSingleSelectLookup(typeof(BL.Employee), true).SetDisplayName(SR.Delegator)
                 .SetPropertyFilteredBy(
                 new List<(PropertyPathInfo, PropertyFilter)>()
                 {
                     (PropertyPathInfo.Create((BL.Employee e) => e.Id), new PropertyFilter() { TargetPropertyPath = PropertyPathInfo.Create((EmployeeDelegationsVM r) => r.DelegatorIds), Operator = "In" })
                 }, null).SetLookupOneWayRelation(
                 PropertyPathInfo.Create((EmployeeDelegationsVM e) => e.Delegator.Id),
                 $"Entity_{LambdaToString(e => e.DelegateeIds)},#Entity_{LambdaToString(e => e.EmployeeRelation)},#Entity_{LambdaToString(e => e.Delegator)}",
                 "delegationsCard");

                // One filter excludes the employee whose Id equals the delegator's Id, the other
                // keeps ids listed in DelegateeIds; the fixed HTML id delegateeSSL names the
                // control.
                Define(e => e.Delegatee).SetGroup((generalPropertyGroup)).SetPropertyOrder(groupOrder++).SetRequired(true).SetSingleSelectLookup(typeof(BL.Employee), true).SetDisplayName(SR.Delegatee)
                    .SetPropertyFilteredBy(
                        new List<(PropertyPathInfo, PropertyFilter)>()
                            {
                        (PropertyPathInfo.Create((BL.Employee e) => e.Id),new PropertyFilter() { TargetPropertyPath = PropertyPathInfo.Create((BL.EmployeeDelegations r) => r.Delegator.Id), Operator = "Equal" , IsNot = true}),
                        (PropertyPathInfo.Create((BL.Employee e) => e.Id), new PropertyFilter() { TargetPropertyPath = PropertyPathInfo.Create((EmployeeDelegationsVM r) => r.DelegateeIds), Operator = "In" })
                    }, null
                    ).SetAdditionalHtmlAttributes(new { id = "delegateeSSL" });

            Define(e => e.Description).SetRequired(true).SetGroup((generalPropertyGroup)).SetPropertyOrder(groupOrder++);
            Define(e => e.Notes).SetKendoEditor().SetGroup((generalPropertyGroup)).SetPropertyOrder(groupOrder);
            Define(e => e.StartDate).SetDisplayName(SR.StartDate).SetRequired(true).SetGroup((parametersGroup)).SetPropertyOrder(groupOrder++);
            Define(e => e.EndDate).SetDisplayName(SR.EndDate).SetGroup((parametersGroup)).SetPropertyOrder(groupOrder++);

            // These hidden properties carry the id lists and relation that the lookups above
            // filter on or name.
            Define(e => e.DelegatorIds).SetHiddenInput(false, true);
            Define(e => e.DelegateeIds).SetHiddenInput(false, true);
            Define(e => e.EmployeeRelation).SetHiddenInput(false, true);
        }
    }
}
