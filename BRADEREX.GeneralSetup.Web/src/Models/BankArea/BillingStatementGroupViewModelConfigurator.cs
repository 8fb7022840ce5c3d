/*
 * Sets up the display form for BillingStatementGroup entities keyed by long. A single page inside
 * one page group holds three table-laid property groups, in this order: general information,
 * sender and receiver. InitializeCustomDisplay defines each shown property through a fluent chain
 * that sets its position, its group and its page. One counter numbers the properties across all
 * three groups, so the order runs on from one group into the next. Every sender and receiver
 * property also gets SetDisabled(true, false), while the general-information properties get no
 * such call.
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    public class BillingStatementGroupViewModelConfigurator : ViewModelConfigurator<BillingStatementGroup, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // Runs the base display setup before the property definitions below are applied.
            base.InitializeCustomDisplay();
            // This counter is shared by all three groups and post-incremented, so ParentFile gets
            // 1, ModificationDateTime 7, SenderName 8, SenderIdentification 17, ReceiverName 18
            // and ReceiverIdentification 27.
            int order = 1;
            var pageGroup = new PageGroup(0);
            int pageOrder = 0;
            // Pre-increment gives this page order 1. It is the only page, so every property below
            // is attached to it through SetPageToGroup with pageGroup.
            var pageGeneral = new Page(() => SR.GeneralInfo, ++pageOrder);
            // The title is passed as a lambda, so SR.GeneralInfo is read when the delegate is
            // invoked rather than here. Each group gets its own new TableLayoutBuilder wrapping a
            // PropertiesLayoutBuilder.
            var group1 = new PropertyGroup(() => SR.GeneralInfo,
                                          new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            // Inserting or removing a definition anywhere in this sequence shifts the order
            // numbers of every later property, including those in the sender and receiver groups.
            Define(e => e.Entity.ParentFile).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReportIdentification).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.GroupIdentification).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SourceType).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ImportLog).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.CreationDateTime).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ModificationDateTime).SetPropertyOrder(order++).SetGroup(group1).SetPageToGroup(pageGroup, pageGeneral);

            var group2 = new PropertyGroup(() => SR.Sender,
                                          new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            // Sender fields differ from the general ones only by the SetDisabled(true, false) call
            // and by belonging to group2, so a new sender field should repeat the same chain.
            Define(e => e.Entity.SenderName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderLegalName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressType).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressStreetName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressPostCode).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressTownName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressCntrSubDiv).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressCountry).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderPostalAddressLine).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.SenderIdentification).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group2).SetPageToGroup(pageGroup, pageGeneral);

            var group3 = new PropertyGroup(() => SR.Receiver,
                                         new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            
            // Receiver properties use the same chain as the sender ones but are bound to group3.
            // Some names are shortened differently from their sender counterparts (StrName,
            // CntSubDv), and the lambdas must name the entity properties exactly as they are
            // spelled.
            Define(e => e.Entity.ReceiverName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverLegalName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressType).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressStrName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressPostCode).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressTownName).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressCntSubDv).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressCountry).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverPostalAddressLine).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
            Define(e => e.Entity.ReceiverIdentification).SetPropertyOrder(order++).SetDisabled(true, false).SetGroup(group3).SetPageToGroup(pageGroup, pageGeneral);
        }
    }
}
