/*
 * Lays out the BankBranchContact card as one page group with three tabs: main contact, person and
 * addresses. Branch and Main go on the first tab. The contact and its person name fields sit in a
 * contact-person property group, and notes, picture, department and job title sit in a
 * contact-data group on the person tab. Phones and net addresses are configured by shared helpers
 * that take and return the running order counter, and are placed on the addresses tab. Actions are
 * shown in a top panel, and a static helper supplies the properties that identify a record in
 * batch updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web;
using MiroLin.Web.Models;

namespace BRADEREX.GeneralSetup.Web.Models.BankBranchContact
{
    public class BankBranchContactViewModelConfigurator : ViewModelConfigurator<BRADEREX.GeneralSetup.BL.BankBranchContact, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Trace: Branch and Main both get 0, then pre-increment gives Contact 1, Person 2,
            // Title 3, First 4, Middle 5, Last 6, Suffix 7, Notes 8, Picture 9, Department 10 and
            // JobTitle 11, and 11 is handed to the phone helper.
            int order = 0;

            var groupStandard = new PageGroup(0);
             // The tabs are numbered 0, 1 and 2 in the order main contact, person, addresses.
             var mainTabPage = new Page(() => SR.MainContact, 0, true);
 var contactPageTabPage = new Page(() => SR.Person, 1);
 var addressesPageTabPage = new Page(() => SR.Addresses, 2);
PageGroupPropertyDescriptor.SetPageToGroup(DisplayNamePropertyDescriptor.SetDisplayName(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Branch),  order),BRADEREX.GeneralSetup.BL.SR.Branch), groupStandard, mainTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(DisplayNamePropertyDescriptor.SetDisplayName(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Main),  order),SR.MainContact), groupStandard, mainTabPage);
var groupContactPerson = new PropertyGroup(() => SR.ContactPerson, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null), null, true, true, null, true, null);
// Contact itself is assigned to both the person and the addresses tab, while each of its
// sub-properties below goes to a single tab.
PageGroupPropertyDescriptor.SetPagesToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact),  ++order),  groupContactPerson), groupStandard, new[] { contactPageTabPage, addressesPageTabPage });
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Person),  ++order),  groupContactPerson), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Person.Title),  ++order),  groupContactPerson), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Person.First),  ++order),  groupContactPerson), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Person.Middle),  ++order),  groupContactPerson), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Person.Last),  ++order),  groupContactPerson), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Person.Suffix),  ++order),  groupContactPerson), groupStandard, contactPageTabPage);
var groupContactData = new PropertyGroup(() => SR.ContactData);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Notes),  ++order),  groupContactData), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Picture),  ++order),  groupContactData), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.Department),  ++order),  groupContactData), groupStandard, contactPageTabPage);
PageGroupPropertyDescriptor.SetPageToGroup(GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Contact.JobTitle),  ++order),  groupContactData), groupStandard, contactPageTabPage);
// The branch lookup displays the BankBranch Description and then its Code.
LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(Define(e => e.Entity.Branch), new Expression<Func<BRADEREX.GeneralSetup.BL.BankBranch, object>>[] { e => e.Description, e => e.Code });
// The helper's return value must be stored back into order so that the net-address numbering
// continues after the phone entries instead of reusing their values.
order = ItemsTemplates.ConfigurePhones(this, e => e.Entity.Contact.Phones, order);
// The phones property is placed on the addresses tab only after the helper has configured it.
PageGroupPropertyDescriptor.SetPageToGroup(Define(e => e.Entity.Contact.Phones), groupStandard, addressesPageTabPage);
order = ItemsTemplates.ConfigureNetAddress(this, e => e.Entity.Contact.NetAddresses, order);
PageGroupPropertyDescriptor.SetPageToGroup(Define(e => e.Entity.Contact.NetAddresses), groupStandard, addressesPageTabPage);

        }

        /// <summary>
        /// The null check comes before the base call, and the panel placement is set after it, so
        /// the base configuration runs on the same model first.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability=0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.InitializeActions(model, customAvailability: customAvailability);

            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }

        /// <summary>
        /// Each key is a property-path expression and its value a caption: the branch code uses the
        /// Branch caption and Main has a null caption. The base overload converts the map into
        /// string pairs.
        /// </summary>
        public static IDictionary<string, string> GetIdentifierForBatchUpdate()
        {
            var identifierProperties =
                new Dictionary<Expression<PropertyFunc>, string>
                {{e => e.Entity.Branch.Code, BRADEREX.GeneralSetup.BL.SR.Branch},
{e => e.Entity.Main, null}
                };
            return GetIdentifierForBatchUpdate(identifierProperties);
        }
        
    }
}
