/*
 * Configures the editor card for a transaction type view model as three ordered pages: a general
 * page with six fields, then a bank flows page and an interco flows page. InitializeCustomDisplay
 * creates the pages and one shared PageGroup, and defines the general fields. It then passes that
 * group and one page each to the two virtual flow methods. On both flow pages each flow is a
 * parent node followed by Flw, Dscr and Bdg fields in one grid group. Every Flw lookup lists
 * FlowCode entities under a direction rule, either fixed or taken from a view model value, and
 * always under the ForbiddenDIFlowCodesFilter exclusion.
 */
using System;
using System.Collections.Generic;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
namespace RALRENEX.Web.Models.Transactions
{
    /// <summary>
    /// DITransactionTypeVM is the root of every property path in this class. Most paths start at
    /// its Entity, but the two SetPropertyFilteredBy sources, InitialFlow and MaturityFlow, are
    /// read from the view model itself.
    /// </summary>
    public class DITransactionTypeViewModelConfigurator : ViewModelConfigurator<DITransactionTypeVM, int>
    {
        /// <summary>
        /// Flow subcategory codes that no flow lookup on either flows page may offer. Every lookup
        /// filter below passes this comma-separated string as the value of a NotContains test on
        /// FlowSubcategory.Code, with the extra true flag. Changing it changes every flow list on
        /// both pages at once.
        /// </summary>
        internal static string ForbiddenDIFlowCodesFilter => "BABR, BABD, ESCC, EFFE";

        /// <summary>
        /// The record caption comes from the transaction type's Code, so a type with no Code has
        /// nothing to show as its caption.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            // The selector is typed against DITransactionTypeVM while entity arrives as object, so
            // the base helper has to relate the two. Code is the only property read for the
            // caption.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        /// Builds the three-page editor: the general fields first, then the bank and interco flow
        /// pages.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first so the definitions below are added on top of it.
            base.InitializeCustomDisplay();

            // This one PageGroup is passed to every SetPageToGroup call in the class, including
            // those inside both flow methods, so all three pages and every field on them are
            // attached to the same group.
            var group = new PageGroup();
            // The post-increment gives the pages orders 0, 1 and 2, in the order they are created:
            // General, CashFlows, IntercoFlows.
            int pageOrder = 0;
            // Only the general page is created with the third argument set to true; the two flow
            // pages pass false.
            var commonPage = new Page(() => SR.General, pageOrder++, true);
            // This page's title is taken from the cash library's SR, written with its full
            // namespace, while the general and interco pages use the unqualified SR.
            var bankFlowsPage = new Page(() => BRADEREX.Cash.BL.SR.CashFlows, pageOrder++, false);
            // Created last, this page takes order 2. The local keeps the name intecoFlowsPage and
            // is the page later handed to ConfigureIntercoFlowsPage.
            var intecoFlowsPage = new Page(() => SR.IntercoFlows, pageOrder++, false);
            // All six general fields share one property group, so they are laid out together on
            // the general page.
            var mainPropGroup = new PropertyGroup();

            // Code is the first general field and is the same property GetCaptionId reads, so the
            // value entered here is what the record caption shows.
            DefineOrdered(x => x.Entity.Code)
                .SetGroup(mainPropGroup)
                .SetPageToGroup(group, commonPage);

            // Category and SubCategory are defined one after the other, so in the DefineOrdered
            // sequence they stay next to each other within mainPropGroup.
            DefineOrdered(x => x.Entity.Category)
                .SetGroup(mainPropGroup)
                .SetPageToGroup(group, commonPage);

            // SubCategory gets no lookup filter and no SetPropertyFilteredBy link in this
            // configuration, so nothing here restricts its values by the chosen Category.
            DefineOrdered(x => x.Entity.SubCategory)
                .SetGroup(mainPropGroup)
                .SetPageToGroup(group, commonPage);

            // Like every general field, Description gets only a group and a page. It has no
            // display name, label suppression or HTML attribute override, so those come from
            // whatever the base setup defines.
            DefineOrdered(x => x.Entity.Description)
                .SetGroup(mainPropGroup)
                .SetPageToGroup(group, commonPage);

            // This configuration sets no rule between HasInterco and the interco page. That page
            // and all its rows are defined whatever value HasInterco holds.
            DefineOrdered(x => x.Entity.HasInterco)
                .SetGroup(mainPropGroup)
                .SetPageToGroup(group, commonPage);

            // GenerateFlows is the last general field. Every DefineOrdered call after it, made
            // through the two flow methods, defines flow fields only.
            DefineOrdered(x => x.Entity.GenerateFlows)
                .SetGroup(mainPropGroup)
                .SetPageToGroup(group, commonPage);

                // The flow pages are configured after the general fields, so their definitions
                // follow the general ones in definition order.
                ConfigureBankFlowsPage(group, bankFlowsPage);
                // Both flow methods are virtual, so a subclass override runs here in their place
                // and receives the same group and page. An override that does not call the base
                // method leaves that page without the fields this class defines for it.
                ConfigureIntercoFlowsPage(group, intecoFlowsPage);
        }

        /// <summary>
        /// Bank Flows page configuration.
        /// </summary>
        protected virtual void ConfigureBankFlowsPage(PageGroup pageGroup, Page page)
        {
            // One bordered grid group holds every flow row on this page. In each row, Flw carries
            // the label and Dscr and Bdg hide theirs, so the row is identified by its Flw label.
            var propGroup = new PropertyGroup(() => string.Empty, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()), customGroupId: "BNK_FLWS_ID");

            // The parent nodes (BankFlows and each flow under it) are defined before their leaf
            // fields and get only a page, not the grid group.
            DefineOrdered(x => x.Entity.BankFlows)
                .SetPageToGroup(pageGroup, page);

                // Initial is the first of the sixteen bank rows. Its Flw label uses the "Initial"
                // resource, the same word as the property, and it is one of the three bank rows
                // whose direction is linked to a view model value instead of being fixed.
                DefineOrdered(x => x.Entity.BankFlows.Initial)
                    .SetPageToGroup(pageGroup, page);

                    // Initial takes no fixed direction. SetPropertyFilteredBy filters the lookup
                    // by FlowSubcategory.Direction using the view model's InitialFlow value, so
                    // the list follows whatever direction InitialFlow holds.
                    DefineOrdered(x => x.Entity.BankFlows.Initial.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Initial", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                        {
                            Tuple.Create(PropertyPathInfo.Create<DITransactionTypeVM, byte>(e => e.InitialFlow), PropertyPathInfo.Create<FlowCode, TrxDirection>(e => e.FlowSubcategory.Direction), (PropertyPathInfo)null)
                        })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingOrBondCreditTypeSelected" });

                    // Dscr gets neither a lookup filter nor an HTML attribute. In each row only
                    // the Flw field carries editorCardFieldRowDisabled, so any condition check
                    // tied to that attribute is attached to Flw alone.
                    DefineOrdered(x => x.Entity.BankFlows.Initial.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Bdg completes the Initial row. The next DefineOrdered call starts the
                    // Amortization node, so the three leaves of one row are never split by another
                    // row's definitions.
                    DefineOrdered(x => x.Entity.BankFlows.Initial.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // The property here is Amortization, but its Flw label uses the "Maturity"
                // resource. A search of the screen text for Amortization will therefore not find
                // this row on the bank page.
                DefineOrdered(x => x.Entity.BankFlows.Amortization)
                    .SetPageToGroup(pageGroup, page);

                    // Like Initial, Maturity has its direction set by a view model value, here
                    // MaturityFlow, rather than by a fixed filter.
                    DefineOrdered(x => x.Entity.BankFlows.Amortization.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Maturity", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                        {
                            Tuple.Create(PropertyPathInfo.Create<DITransactionTypeVM, byte>(e => e.MaturityFlow), PropertyPathInfo.Create<FlowCode, TrxDirection>(e => e.FlowSubcategory.Direction), (PropertyPathInfo)null)
                        })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingOrDiscountTypeSelected" });

                    // As in every bank row, Dscr joins the BNK_FLWS_ID group, the same group as
                    // the row's Flw field, with its label hidden.
                    DefineOrdered(x => x.Entity.BankFlows.Amortization.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Amortization.Bdg has no disable attribute of its own. The
                    // movableLeasingOrDiscountTypeSelected name belongs only to the Flw field of
                    // this row.
                    DefineOrdered(x => x.Entity.BankFlows.Amortization.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // From InterestsCredit through Fee, the four rows fix their direction in the
                // lookup filter instead of linking it to a view model value. All four Flw fields
                // name movableLeasingTypeSelected.
                DefineOrdered(x => x.Entity.BankFlows.InterestsCredit)
                    .SetPageToGroup(pageGroup, page);

                    // The fixed direction filters compare against TrxDirection.ToString("d"),
                    // which is the enum's numeric value written as a string, not its name. Here
                    // Credit is fixed, so only credit subcategories are listed.
                    DefineOrdered(x => x.Entity.BankFlows.InterestsCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "InterestsCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingTypeSelected" });

                    // This row's only visible label is the "InterestsCredit" resource set on its
                    // Flw field. Dscr adds no display name.
                    DefineOrdered(x => x.Entity.BankFlows.InterestsCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Bdg is defined last, so the row's leaf sequence is Flw, Dscr, Bdg, the same
                    // in all sixteen bank rows.
                    DefineOrdered(x => x.Entity.BankFlows.InterestsCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // InterestsDebit mirrors InterestsCredit. Both Flw fields name the same condition,
                // movableLeasingTypeSelected, and only the fixed direction differs between them.
                DefineOrdered(x => x.Entity.BankFlows.InterestsDebit)
                    .SetPageToGroup(pageGroup, page);

                    // Debit rows compare against TrxDirection.Debit, spelled as the enum spells
                    // it.
                    DefineOrdered(x => x.Entity.BankFlows.InterestsDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "InterestsDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingTypeSelected" });

                    // Dscr takes no filter and no attribute, as in every row on both pages.
                    DefineOrdered(x => x.Entity.BankFlows.InterestsDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // With this Bdg the Interests pair on the bank page is complete; Tax follows.
                    DefineOrdered(x => x.Entity.BankFlows.InterestsDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Tax is fixed to Debit and names movableLeasingTypeSelected. Taxes, further down,
                // is also fixed to Debit but names notMovableLeasingTypeSelected, so the two rows
                // never carry the same condition.
                DefineOrdered(x => x.Entity.BankFlows.Tax)
                    .SetPageToGroup(pageGroup, page);

                    // Two filter entries are given for this lookup. One compares Direction with
                    // the numeric string of TrxDirection.Debit. The other tests the subcategory
                    // Code with DoesNotContain against ForbiddenDIFlowCodesFilter.
                    DefineOrdered(x => x.Entity.BankFlows.Tax.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Tax", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingTypeSelected" });

                    // Tax.Dscr has its label hidden and shares the grid group with the row's Flw
                    // field.
                    DefineOrdered(x => x.Entity.BankFlows.Tax.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Tax.Bdg completes the row; Fee follows with the same disable condition.
                    DefineOrdered(x => x.Entity.BankFlows.Tax.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Fee is the last of the four bank rows that name movableLeasingTypeSelected. The
                // row after it, Redemption, switches back to a linked direction.
                DefineOrdered(x => x.Entity.BankFlows.Fee)
                    .SetPageToGroup(pageGroup, page);

                    // Fee uses exactly the same two filter entries as Tax and Charges. Because of
                    // that, the three lookups list the same FlowCode entries, and only their
                    // labels and disable conditions set them apart.
                    DefineOrdered(x => x.Entity.BankFlows.Fee.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Fee", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingTypeSelected" });

                    // Dscr has its label suppressed, so the row is read by the "Fee" label on Flw.
                    DefineOrdered(x => x.Entity.BankFlows.Fee.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Fee.Bdg completes the row before the Redemption node.
                    DefineOrdered(x => x.Entity.BankFlows.Fee.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // The Redemption row is labelled with the "EarlyRedemption" resource, not the
                // property name. Its direction follows a view model value, like Initial and
                // Amortization, instead of a fixed TrxDirection.
                DefineOrdered(x => x.Entity.BankFlows.Redemption)
                    .SetPageToGroup(pageGroup, page);

                    // EarlyRedemption filters by the same MaturityFlow value as Amortization, so
                    // the two lookups always list the same direction.
                    DefineOrdered(x => x.Entity.BankFlows.Redemption.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "EarlyRedemption", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                        {
                            Tuple.Create(PropertyPathInfo.Create<DITransactionTypeVM, byte>(e => e.MaturityFlow), PropertyPathInfo.Create<FlowCode, TrxDirection>(e => e.FlowSubcategory.Direction), (PropertyPathInfo)null)
                        })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingOrDiscountTypeSelected" });

                    // Redemption.Dscr carries no condition; only the Flw field above names
                    // movableLeasingOrDiscountTypeSelected.
                    DefineOrdered(x => x.Entity.BankFlows.Redemption.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Redemption.Bdg completes the row; Penalty follows and names the same disable
                    // condition.
                    DefineOrdered(x => x.Entity.BankFlows.Redemption.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Penalty is the last bank row that names movableLeasingOrDiscountTypeSelected.
                // From Rent on, every row names a different condition.
                DefineOrdered(x => x.Entity.BankFlows.Penalty)
                    .SetPageToGroup(pageGroup, page);

                    // Unlike Redemption, Penalty has a fixed debit direction, but it shares
                    // Redemption's disable condition.
                    DefineOrdered(x => x.Entity.BankFlows.Penalty.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Penalty", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "movableLeasingOrDiscountTypeSelected" });

                    // Penalty.Dscr has its label hidden and sits in the same grid group as the
                    // row's other leaves.
                    DefineOrdered(x => x.Entity.BankFlows.Penalty.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Penalty.Bdg completes the row. The next node, Rent, starts the final block
                    // of eight bank rows.
                    DefineOrdered(x => x.Entity.BankFlows.Penalty.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Rent opens the block of eight rows, Rent, Charges, Taxes,
                // IndemnityOfCancellation, PenaltyML, GuaranteePayment, GuaranteeRepayment and
                // Residual. All eight name one condition, and all but one are fixed to Debit.
                DefineOrdered(x => x.Entity.BankFlows.Rent)
                    .SetPageToGroup(pageGroup, page);

                    // Rent and the rows after it use notMovableLeasingTypeSelected, the opposite
                    // grouping to the rows above. That condition name points to the rows being
                    // enabled only for movable leasing.
                    DefineOrdered(x => x.Entity.BankFlows.Rent.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Rent", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // Rent.Dscr gets no attribute; the condition for this row is named only on
                    // Rent.Flw.
                    DefineOrdered(x => x.Entity.BankFlows.Rent.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Rent.Bdg completes the row before Charges.
                    DefineOrdered(x => x.Entity.BankFlows.Rent.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Charges is labelled with its own "Charges" resource and follows the same pattern
                // as Rent: a fixed Debit direction and the notMovableLeasingTypeSelected name.
                DefineOrdered(x => x.Entity.BankFlows.Charges)
                    .SetPageToGroup(pageGroup, page);

                    // Charges and Fee apply identical lookup filters, a Debit direction plus the
                    // code exclusion. They list the same FlowCode entries and differ only in the
                    // condition their Flw fields name.
                    DefineOrdered(x => x.Entity.BankFlows.Charges.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Charges", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // Charges.Dscr has its label suppressed, like every Dscr leaf on this page.
                    DefineOrdered(x => x.Entity.BankFlows.Charges.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Charges.Bdg completes the row; Taxes follows.
                    DefineOrdered(x => x.Entity.BankFlows.Charges.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Taxes is a separate property from Tax defined earlier. Each has its own node and
                // three leaves, so the bank page shows two tax rows with different labels.
                DefineOrdered(x => x.Entity.BankFlows.Taxes)
                    .SetPageToGroup(pageGroup, page);

                    // The filter entries are the same as Tax's. The only difference between the
                    // two Flw fields is the label resource and the notMovableLeasingTypeSelected
                    // name.
                    DefineOrdered(x => x.Entity.BankFlows.Taxes.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Taxes", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // Taxes.Dscr joins the BNK_FLWS_ID group with its label hidden.
                    DefineOrdered(x => x.Entity.BankFlows.Taxes.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Taxes.Bdg completes the row before IndemnityOfCancellation.
                    DefineOrdered(x => x.Entity.BankFlows.Taxes.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // IndemnityOfCancellation follows the Rent block pattern: fixed Debit and
                // notMovableLeasingTypeSelected.
                DefineOrdered(x => x.Entity.BankFlows.IndemnityOfCancellation)
                    .SetPageToGroup(pageGroup, page);

                    // The label resource name matches the property, IndemnityOfCancellation. The
                    // lookup filters are the same Debit plus exclusion pair used by most bank
                    // rows.
                    DefineOrdered(x => x.Entity.BankFlows.IndemnityOfCancellation.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "IndemnityOfCancellation", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // The Dscr leaf of this row carries no filter and no attribute.
                    DefineOrdered(x => x.Entity.BankFlows.IndemnityOfCancellation.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // IndemnityOfCancellation.Bdg completes the row; PenaltyML follows.
                    DefineOrdered(x => x.Entity.BankFlows.IndemnityOfCancellation.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // PenaltyML is a separate property from Penalty, with its own node and leaves.
                // Both rows are fixed to Debit and apply the same code exclusion, so their lookups
                // list the same entries.
                DefineOrdered(x => x.Entity.BankFlows.PenaltyML)
                    .SetPageToGroup(pageGroup, page);

                    // PenaltyML reuses the "Penalty" resource as its label, so two bank rows show
                    // the same caption. They differ in their disable conditions.
                    DefineOrdered(x => x.Entity.BankFlows.PenaltyML.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "Penalty", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // PenaltyML.Dscr has its label hidden, so the row's visible text is the shared
                    // "Penalty" label on Flw.
                    DefineOrdered(x => x.Entity.BankFlows.PenaltyML.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // PenaltyML.Bdg completes the row before GuaranteePayment.
                    DefineOrdered(x => x.Entity.BankFlows.PenaltyML.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // GuaranteePayment and GuaranteeRepayment are defined as adjacent rows but with
                // opposite fixed directions.
                DefineOrdered(x => x.Entity.BankFlows.GuaranteePayment)
                    .SetPageToGroup(pageGroup, page);

                    // GuaranteePayment is fixed to Debit, and its label resource,
                    // GuaranteePayment, matches the property name.
                    DefineOrdered(x => x.Entity.BankFlows.GuaranteePayment.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "GuaranteePayment", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // GuaranteePayment.Dscr shares the grid group with the row's Flw field and
                    // hides its label.
                    DefineOrdered(x => x.Entity.BankFlows.GuaranteePayment.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // GuaranteePayment.Bdg completes the row; GuaranteeRepayment follows.
                    DefineOrdered(x => x.Entity.BankFlows.GuaranteePayment.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Besides this row, InterestsCredit is the only bank row with a fixed Credit
                // direction. Every other fixed bank lookup uses Debit.
                DefineOrdered(x => x.Entity.BankFlows.GuaranteeRepayment)
                    .SetPageToGroup(pageGroup, page);

                    // GuaranteeRepayment is the only row from Rent onward that is fixed to Credit.
                    // The others in that block are fixed to Debit.
                    DefineOrdered(x => x.Entity.BankFlows.GuaranteeRepayment.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "GuaranteeRepayment", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // GuaranteeRepayment.Dscr has no filter; only the Flw field restricts its
                    // choices by direction.
                    DefineOrdered(x => x.Entity.BankFlows.GuaranteeRepayment.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // GuaranteeRepayment.Bdg completes the row before Residual, the last flow row.
                    DefineOrdered(x => x.Entity.BankFlows.GuaranteeRepayment.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // Residual is the last of the sixteen bank rows. After its leaves, only
                // AvailabilityCondition remains on this page.
                DefineOrdered(x => x.Entity.BankFlows.Residual)
                    .SetPageToGroup(pageGroup, page);
                    
                    // The label resource here is "ResidualValue", not the property name Residual.
                    // The filters are the usual fixed Debit plus the code exclusion.
                    DefineOrdered(x => x.Entity.BankFlows.Residual.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "ResidualValue", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "notMovableLeasingTypeSelected" });

                    // Residual.Dscr hides its label, like every Dscr leaf on the page.
                    DefineOrdered(x => x.Entity.BankFlows.Residual.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // Residual.Bdg is the last flow leaf on the bank page; AvailabilityCondition
                    // follows in the same grid group.
                    DefineOrdered(x => x.Entity.BankFlows.Residual.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // AvailabilityCondition is a single field placed straight into the grid group. It
                // has no Flw/Dscr/Bdg split and no lookup filter.
                DefineOrdered(x => x.Entity.BankFlows.AvailabilityCondition)
                    .SetGroup(propGroup)
                    .SetPageToGroup(pageGroup, page);               

        }

        /// <summary>
        /// Interco Flows page configuration.
        /// </summary>
        protected virtual void ConfigureIntercoFlowsPage(PageGroup pageGroup, Page page)
        {
            // Same layout as the bank page, with its own prefix so identifiers do not clash with
            // the bank rows of the same name.
            var propGroup = new PropertyGroup(() => string.Empty, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()), customGroupId: "INTC_FLWS_ID");

            // The interco page holds fourteen rows in seven Credit/Debit pairs. They follow the
            // same subject order as the opening bank rows: Initial, Amortization, Interests, Tax,
            // Fee, Redemption, Penalty.
            DefineOrdered(x => x.Entity.IntercoFlows)
                .SetPageToGroup(pageGroup, page);

                // InitialCredit and InitialDebit both name bondCreditTypeSelected, a name that
                // appears on no bank row. The bank Initial row names
                // movableLeasingOrBondCreditTypeSelected instead.
                DefineOrdered(x => x.Entity.IntercoFlows.InitialCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // Interco rows come in Credit/Debit pairs. The direction is fixed by each
                    // row's name rather than taken from a view model value as on the bank page.
                    DefineOrdered(x => x.Entity.IntercoFlows.InitialCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "InitialCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "bondCreditTypeSelected" });

                    // InitialCredit.Dscr goes into the INTC_FLWS_ID group with its label hidden.
                    DefineOrdered(x => x.Entity.IntercoFlows.InitialCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // InitialCredit.Bdg completes the first interco row; its Debit partner
                    // follows.
                    DefineOrdered(x => x.Entity.IntercoFlows.InitialCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // InitialDebit is the Debit half of the Initial pair. Together the two rows
                // replace the single bank Initial row, whose direction follows InitialFlow.
                DefineOrdered(x => x.Entity.IntercoFlows.InitialDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // Only the fixed direction and the label differ from InitialCredit. The code
                    // exclusion and the bondCreditTypeSelected name are the same.
                    DefineOrdered(x => x.Entity.IntercoFlows.InitialDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "InitialDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "bondCreditTypeSelected" });

                    // InitialDebit.Dscr carries no attribute; the condition name sits on the Flw
                    // field only.
                    DefineOrdered(x => x.Entity.IntercoFlows.InitialDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // InitialDebit.Bdg completes the Initial pair.
                    DefineOrdered(x => x.Entity.IntercoFlows.InitialDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // The bank Amortization row follows MaturityFlow, but both interco Amortization
                // rows fix their direction in the lookup filter.
                DefineOrdered(x => x.Entity.IntercoFlows.AmortizationCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // The label resource is "AmortizationCredit", matching the property, while the
                    // bank Amortization row is labelled "Maturity".
                    DefineOrdered(x => x.Entity.IntercoFlows.AmortizationCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "AmortizationCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "discountTypeSelected" });

                    // The Amortization, Redemption and Penalty pairs share discountTypeSelected as
                    // their disable condition.
                    DefineOrdered(x => x.Entity.IntercoFlows.AmortizationCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // AmortizationCredit.Bdg completes the row; its Debit partner follows.
                    DefineOrdered(x => x.Entity.IntercoFlows.AmortizationCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // AmortizationDebit has the same disable condition as its Credit partner, and the
                // opposite fixed direction.
                DefineOrdered(x => x.Entity.IntercoFlows.AmortizationDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // Debit is compared through its numeric string, as on every fixed-direction
                    // row. The code exclusion is the same shared ForbiddenDIFlowCodesFilter value.
                    DefineOrdered(x => x.Entity.IntercoFlows.AmortizationDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "AmortizationDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "discountTypeSelected" });

                    // AmortizationDebit.Dscr hides its label and joins the interco grid group.
                    DefineOrdered(x => x.Entity.IntercoFlows.AmortizationDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // AmortizationDebit.Bdg completes the Amortization pair.
                    DefineOrdered(x => x.Entity.IntercoFlows.AmortizationDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // This row's lookup uses the same two filters as the bank InterestsCredit row.
                // Both pages therefore list the same FlowCode entries for Credit interests.
                DefineOrdered(x => x.Entity.IntercoFlows.InterestsCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // The Interests, Tax and Fee pairs set no disable attribute, so this
                    // configuration never disables them for any type.
                    DefineOrdered(x => x.Entity.IntercoFlows.InterestsCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "InterestsCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            });

                    // InterestsCredit.Dscr on this page is a different property from the bank
                    // row's Dscr of the same name, because it is reached through IntercoFlows.
                    DefineOrdered(x => x.Entity.IntercoFlows.InterestsCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // InterestsCredit.Bdg completes the row; InterestsDebit follows.
                    DefineOrdered(x => x.Entity.IntercoFlows.InterestsCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // InterestsDebit, like InterestsCredit, gets no SetAdditionalHtmlAttributes call.
                DefineOrdered(x => x.Entity.IntercoFlows.InterestsDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // The filters match the bank InterestsDebit row, so both pages list the same
                    // FlowCode entries for Debit interests.
                    DefineOrdered(x => x.Entity.IntercoFlows.InterestsDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "InterestsDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            });

                    // InterestsDebit.Dscr hides its label, as every Dscr leaf does.
                    DefineOrdered(x => x.Entity.IntercoFlows.InterestsDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // InterestsDebit.Bdg completes the Interests pair.
                    DefineOrdered(x => x.Entity.IntercoFlows.InterestsDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // The bank page has only a Debit Tax row. Here Tax also gets a Credit row, which
                // is fixed to Credit.
                DefineOrdered(x => x.Entity.IntercoFlows.TaxCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // Apart from the interco Credit rows, only the bank InterestsCredit and
                    // GuaranteeRepayment lookups fix Credit. TaxCredit is one of the seven interco
                    // rows that do.
                    DefineOrdered(x => x.Entity.IntercoFlows.TaxCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "TaxCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            });

                    // TaxCredit.Dscr sits in the INTC_FLWS_ID group with its label hidden.
                    DefineOrdered(x => x.Entity.IntercoFlows.TaxCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // TaxCredit.Bdg completes the row before TaxDebit.
                    DefineOrdered(x => x.Entity.IntercoFlows.TaxCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // TaxDebit is the Debit half of the Tax pair and has no disable attribute.
                DefineOrdered(x => x.Entity.IntercoFlows.TaxDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // TaxDebit uses the same filters as the bank Tax row, so the two lookups list
                    // the same entries.
                    DefineOrdered(x => x.Entity.IntercoFlows.TaxDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "TaxDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            });

                    // TaxDebit.Dscr carries no filter or attribute.
                    DefineOrdered(x => x.Entity.IntercoFlows.TaxDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // TaxDebit.Bdg completes the Tax pair.
                    DefineOrdered(x => x.Entity.IntercoFlows.TaxDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // FeeCredit is a Credit row for fee flows, which the bank page lists only with a
                // fixed Debit direction.
                DefineOrdered(x => x.Entity.IntercoFlows.FeeCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // The label resource FeeCredit matches the property. The filters are fixed
                    // Credit plus the code exclusion.
                    DefineOrdered(x => x.Entity.IntercoFlows.FeeCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "FeeCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            });

                    // FeeCredit.Dscr hides its label and shares the row's grid group.
                    DefineOrdered(x => x.Entity.IntercoFlows.FeeCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // FeeCredit.Bdg completes the row before FeeDebit.
                    DefineOrdered(x => x.Entity.IntercoFlows.FeeCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // FeeDebit is the last of the six interco rows without a disable attribute.
                DefineOrdered(x => x.Entity.IntercoFlows.FeeDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // FeeDebit uses the same filters as the bank Fee row, so both list the same
                    // FlowCode entries.
                    DefineOrdered(x => x.Entity.IntercoFlows.FeeDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "FeeDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            });

                    // FeeDebit.Dscr has its label suppressed.
                    DefineOrdered(x => x.Entity.IntercoFlows.FeeDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // FeeDebit.Bdg completes the Fee pair; the Redemption pair follows and names
                    // discountTypeSelected again.
                    DefineOrdered(x => x.Entity.IntercoFlows.FeeDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // The bank Redemption row follows MaturityFlow, but the interco Redemption pair
                // fixes one direction per row.
                DefineOrdered(x => x.Entity.IntercoFlows.RedemptionCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // SetAdditionalHtmlAttributes is indented further here, but that is layout
                    // only. The call is chained onto the same definition as the other calls.
                    DefineOrdered(x => x.Entity.IntercoFlows.RedemptionCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "RedemptionCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                          .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "discountTypeSelected" });

                    // RedemptionCredit.Dscr carries no condition of its own.
                    DefineOrdered(x => x.Entity.IntercoFlows.RedemptionCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // RedemptionCredit.Bdg completes the row before RedemptionDebit.
                    DefineOrdered(x => x.Entity.IntercoFlows.RedemptionCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // RedemptionDebit pairs with RedemptionCredit under the same discountTypeSelected
                // name.
                DefineOrdered(x => x.Entity.IntercoFlows.RedemptionDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // Only the direction value and the "RedemptionDebit" label differ from the
                    // Credit row above.
                    DefineOrdered(x => x.Entity.IntercoFlows.RedemptionDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "RedemptionDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                          .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "discountTypeSelected" });

                    // RedemptionDebit.Dscr joins the interco grid group with its label hidden.
                    DefineOrdered(x => x.Entity.IntercoFlows.RedemptionDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // RedemptionDebit.Bdg completes the Redemption pair.
                    DefineOrdered(x => x.Entity.IntercoFlows.RedemptionDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // The bank page has a Debit Penalty row plus PenaltyML, both labelled "Penalty".
                // The interco page instead has a Credit and a Debit Penalty row, each with its own
                // label.
                DefineOrdered(x => x.Entity.IntercoFlows.PenaltyCredit)
                    .SetPageToGroup(pageGroup, page);
                
                    // PenaltyCredit is fixed to Credit, while every bank penalty row is fixed to
                    // Debit.
                    DefineOrdered(x => x.Entity.IntercoFlows.PenaltyCredit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "PenaltyCredit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "discountTypeSelected" });

                    // PenaltyCredit.Dscr hides its label, like every Dscr leaf on both pages.
                    DefineOrdered(x => x.Entity.IntercoFlows.PenaltyCredit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // PenaltyCredit.Bdg completes the row; PenaltyDebit, the last interco row,
                    // follows.
                    DefineOrdered(x => x.Entity.IntercoFlows.PenaltyCredit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // PenaltyDebit is the last of the fourteen interco rows and the last row to name
                // discountTypeSelected.
                DefineOrdered(x => x.Entity.IntercoFlows.PenaltyDebit)
                    .SetPageToGroup(pageGroup, page);
                
                    // PenaltyDebit and the bank Penalty row use identical filters, so they list
                    // the same FlowCode entries.
                    DefineOrdered(x => x.Entity.IntercoFlows.PenaltyDebit.Flw)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetDisplay(name: "PenaltyDebit", resourceType: typeof(RALRENEX.BL.SR))
                        .SetLookupPropertyFilters(
                            new EntityFilterParametersBuilder<FlowCode, int>
                            {
                                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, ForbiddenDIFlowCodesFilter, true }
                            })
                        .SetAdditionalHtmlAttributes(new { editorCardFieldRowDisabled = "discountTypeSelected" });

                    // PenaltyDebit.Dscr carries no filter or attribute.
                    DefineOrdered(x => x.Entity.IntercoFlows.PenaltyDebit.Dscr)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                    // PenaltyDebit.Bdg is the last flow leaf on the interco page.
                    // AvailabilityCondition follows it in the same grid group.
                    DefineOrdered(x => x.Entity.IntercoFlows.PenaltyDebit.Bdg)
                        .SetGroup(propGroup)
                        .SetPageToGroup(pageGroup, page)
                        .SetLabelSupress(true);

                // As on the bank page, AvailabilityCondition closes the grid group as a plain
                // field with no lookup filter.
                DefineOrdered(x => x.Entity.IntercoFlows.AvailabilityCondition)
                    .SetGroup(propGroup)
                    .SetPageToGroup(pageGroup, page);
        }
    }
}
