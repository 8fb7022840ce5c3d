/*
 * Lays out the Employee2Auth card after the base setup has run. Delegatee, Delegator and Notes go
 * in a group titled from SR.Delegations, and Active and CloseDate go in a group titled from
 * SR.Status. One running counter sets the property order across both groups.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    public class Employee2AuthVmConfigurator : ExtenderVMConfigurator<Employee2Auth, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Each definition post-increments cri, giving orders 0 to 4; the last one reads cri
            // without incrementing because no property follows it.
            var cri = 0;
            // The title is passed as a delegate rather than as a fixed string.
            var group1 = new PropertyGroup(() => SR.Delegations);

            Define(parameter => parameter.Delegatee).SetGroup(group1)
                .SetPropertyOrder(cri++);

            Define(parameter => parameter.Delegator).SetGroup(group1)
                .SetPropertyOrder(cri++);

            Define(parameter => parameter.Notes).SetGroup(group1)
                .SetPropertyOrder(cri++)
                .SetKendoEditor();

            var group = new PropertyGroup(() => SR.Status);

            Define(i => i.Active).SetGroup(group)
                .SetPropertyOrder(cri++);

            Define(r => r.CloseDate).SetGroup(group)
                .SetPropertyOrder(cri);
        }
    }
}
