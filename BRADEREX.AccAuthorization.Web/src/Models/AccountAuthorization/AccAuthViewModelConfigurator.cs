/*
 * Sets up the card view for AccAuthTemplate records: which properties it shows, on which of four
 * pages, in what groups and columns, with which lookups and editors, and which card actions it
 * offers. InitializeCustomDisplay runs the base setup and then CommonViewModel, which defines
 * every property. InitializeActions adds the base actions first and then the Details, Close,
 * Approve and Disapprove actions. The IsReadOnly and IsForInsert flags change the layout's
 * editable state, the base action availability and whether the Letters page shows any content.
 */
using System;

using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;


namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    public class AccAuthViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccAuthTemplate, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before CommonViewModel, so the property definitions below come
            // after whatever the base defines.
            base.InitializeCustomDisplay();
            CommonViewModel();
        }

        private void CommonViewModel()
        {
            // All four pages hang off this one page group, and every visible property is tied to
            // one of them through SetPageToGroup.
            var pageGroup = new PageGroup(0);
            // The grid layout gets !IsReadOnly, so it is built as editable only when the card is
            // not read-only.
            var generalInfoGroup = new PropertyGroup(null, layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), !IsReadOnly, null));

            // The counter starts at 0 and is pre-incremented, so the page orders are General 0,
            // Delegators 1, Additional 2 and Letters 3. This differs from the order of the regions
            // below.
            int pageOrder = 0;

            var pcG = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder);
            var pcD = new Page(() => SR.Delegators, ++pageOrder);
            var pcAI = new Page(() => GeneralSetup.Web.SR.AdditionalInfo, ++pageOrder);
            var pcL = new Page(() => SR.Letters, ++pageOrder);

            #region GeneralInfo
            // PackCode is shown but disabled. Column orders used here are 0 for PackCode, 1 for
            // Notes, 2 for the four lookups and 3 for both dates.
            Define(m => m.Entity.PackCode)
                .SetPropertyOrder(GetIndex())
                .SetDisabled()
                .SetGroup(generalInfoGroup)
                .SetResponsiveColumnSettingOrder(0)
                .SetPageToGroup(pageGroup, pcG);

            Define(m => m.Entity.Notes)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetKendoEditor()
                .SetResponsiveColumnSettingOrder(1)
                .SetPageToGroup(pageGroup, pcG);

            Define(m => m.Entity.StartDate)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetResponsiveColumnSettingOrder(3)
                .SetPageToGroup(pageGroup, pcG);
            Define(m => m.Entity.EndDate)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetResponsiveColumnSettingOrder(3)
                .SetPageToGroup(pageGroup, pcG);

            Define(m => m.Entity.Account)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetLookupDisplayProperty<Account2Auth>(e => e.Master.Description)
                .SetResponsiveColumnSettingOrder(2)
                .SetPageToGroup(pageGroup, pcG);

            // The lookup text is first, middle and last name joined by the format string. The
            // filter offers only employees whose Delegatee flag equals "true"; the Delegators list
            // below filters on the Delegator flag instead.
            Define(m => m.Entity.Delegatee)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetLookupDisplayProperty<Employee2Auth>("{0} {1} {2}",
                                                        e => e.Master.Contact.Person.First,
                                                        e => e.Master.Contact.Person.Middle,
                                                        e => e.Master.Contact.Person.Last)
                .SetResponsiveColumnSettingOrder(2)
                .SetPageToGroup(pageGroup, pcG)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<Employee2Auth, int>().Add(entity => entity.Delegatee, FilterOperator.Equal, "true"));

            Define(m => m.Entity.Signature)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetLookupDisplayProperty<SignatureType>(e => e.Description)
                .SetResponsiveColumnSettingOrder(2)
                .SetPageToGroup(pageGroup, pcG);

            Define(m => m.Entity.Document)
                .SetPropertyOrder(GetIndex())
                .SetGroup(generalInfoGroup)
                .SetLookupDisplayProperty<Document>(e => e.Code)
                .SetResponsiveColumnSettingOrder(2)
                .SetPageToGroup(pageGroup, pcG);
            #endregion

            #region Additional
            // LimitMin and LimitMax share the group captioned by BL.SR.Amount. Each gets an extra
            // HTML attribute, and that attribute is all this class attaches to them.
            var wrapperLimitMax = new PropertyGroup(() => BL.SR.Amount, true);
            Define(m => m.Entity.LimitMin)
                .SetPropertyOrder(GetIndex())
                .SetGroup(wrapperLimitMax)
                .SetAdditionalHtmlAttributes("limitMinCompare")
                .SetPageToGroup(pageGroup, pcAI);
            
            Define(m => m.Entity.LimitMax)
                .SetPropertyOrder(GetIndex())
                .SetGroup(wrapperLimitMax)
                .SetAdditionalHtmlAttributes("limitMaxRequired")
                .SetPageToGroup(pageGroup, pcAI);

            var wrapperOprLimit = new PropertyGroup(() => SR.OperationLimit, true);
            // Currency lookup entries are displayed by their Id. Currency and Period share the
            // operation limit group.
            Define(m => m.Entity.Currency)
                .SetPropertyOrder(GetIndex())
                .SetGroup(wrapperOprLimit)
                .SetLookupDisplayProperty<Currency>(e => e.Id)
                .SetPageToGroup(pageGroup, pcAI);
            Define(m => m.Entity.Period)
                .SetPropertyOrder(GetIndex())
                .SetGroup(wrapperOprLimit)
                .SetPageToGroup(pageGroup, pcAI);

            var wrapperOperation = new PropertyGroup(() => SR.Operation, true);
            Define(m => m.Entity.OperationType)
                .SetPropertyOrder(GetIndex())
                .SetGroup(wrapperOperation)
                .SetLookupDisplayProperty<AccountOperationType>(e => e.Description)
                .SetPageToGroup(pageGroup, pcAI);
            #endregion Additional

            #region Delegators
            // Delegators has no property group and is the only property on the Delegators page.
            Define(m => m.Entity.Delegators)
                .SetPropertyOrder(GetIndex())
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<Employee2Auth, int>().Add(entity => entity.Delegator, FilterOperator.Equal, "true"))
                .SetPageToGroup(pageGroup, pcD);
            #endregion Delegators

            #region History
            // The history fields are disabled and placed on the Additional info page, since there
            // is no separate history page.
            Define(m => m.Entity.CreationDate)
                .SetPropertyOrder(GetIndex())
                .SetDisabled()
                .SetPageToGroup(pageGroup, pcAI);

            // Status is rendered through the "EnumText" custom data type rather than as a plain
            // value.
            Define(m => m.Entity.Status)
                .SetPropertyOrder(GetIndex())
                .SetDisabled()
                .SetCustomDataType("EnumText")
                .SetPageToGroup(pageGroup, pcAI);

            Define(m => m.Entity.OriginTemplateDescription)
                .SetPropertyOrder(GetIndex())
                .SetDisabled()
                .SetPageToGroup(pageGroup, pcAI);
			#endregion History

            #region Letters 
            // EmpGroup is kept as a hidden input, so it stays in the form without being displayed.
            Define(m => m.Entity.EmpGroup)
                .SetHiddenInput();

            // Letters appears read-only on the Letters page only when inserting or when the card
            // is editable. For example, with IsReadOnly true and IsForInsert false the else branch
            // makes it hidden, and the Letters page gets no visible property.
            if (IsForInsert || IsReadOnly == false)
            {
                Define(m => m.Entity.Letters)
                    .SetPropertyOrder(GetIndex())
                    .SetReadOnly()
                    .SetPageToGroup(pageGroup, pcL);
            }
            else
            {
                Define(m => m.Entity.Letters)
                    .SetHiddenInput();
            }
            #endregion Letters

            // Id is kept as a hidden input so the record key stays in the form.
            Define(m => m.Entity.Id)
                .SetHiddenInput();
			
            // Default, Owner and WithExtenders are skipped, so none of them are part of the card.
            Define(e => e.Entity.Default)
                .SetToSkip();
            Define(e => e.Entity.Owner)
                .SetToSkip();
            Define(e => e.Entity.WithExtenders) // Required for adapters
               .SetToSkip();
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // Guards the model before it is passed to the base and used for every action below.
            if (model == null) throw new ArgumentNullException("model");

            // The customAvailability argument is not used. The base gets 0 when the card is
            // read-only and AvailabilityMode.Always otherwise.
            base.InitializeActions(model, IsReadOnly ? 0 : AvailabilityMode.Always);

            model.SetPanelPlacement(ActionPanelPlacement.Both);

            // Details is routed through the ActionsController type, namespace and name properties.
            // Guid.Empty only picks the method for the expression and is not a real id.
            model.AddCardAction<MiroLin.Web.Controllers.BaseController.IBaseReadOnlyController<Guid>>(c => c.Details(Guid.Empty),
                    ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetAvailabilityMode(AvailabilityMode.Always);

            // Manage
            model.AddCardAction<AccAuthController>(c => c.CloseSingle(0))
                .SetAvailabilityMode(~(int)EntityActionAvailability.Close)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage);

            // Validation
            model.AddCardAction<AccAuthController>(c => c.ApproveSingle(0))
                .SetAvailabilityMode(~(int)(EntityActionAvailability.Close | EntityActionAvailability.FinalyValidatedAccAuth))
                .SetSubGroupName(() => MiroLin.Web.SR.Validation);
            // Disapprove uses the same mask as Approve, so the two are always offered together
            // under the Validation subgroup.
            model.AddCardAction<AccAuthController>(c => c.DisapproveSingle(0))
                .SetAvailabilityMode(~(int)(EntityActionAvailability.Close | EntityActionAvailability.FinalyValidatedAccAuth))
                .SetSubGroupName(() => MiroLin.Web.SR.Validation);
        }
    }
}
