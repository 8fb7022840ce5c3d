/*
 * Configures how CashTransactionType entities are shown and edited: which properties appear, in
 * what sequence, in which of two layout groups, and how their lookups are filtered.
 * InitializeCustomDisplay first places Code, Description, Category, SubCategory, Delivery,
 * HasInterco and MirrorType in one group. It then places six flow, description and budget triples
 * in a second group: debit and credit, then DebitDevA, CreditDevA, DebitDevB and CreditDevB. Each
 * flow lookup is limited to FlowCode records of the matching TrxDirection, and each budget lookup
 * to BudgetCode records of the matching BudgetCategoryDirection. GetCaptionId takes the caption
 * from the entity's Code.
 */
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL;
using MiroLin.BL;
using MiroLin.BL.Filtering;

namespace BRADEREX.Cash.Web.Models.Setup.Transaction
{
    /// <summary>
    /// Entities are keyed by int, per the second generic argument; the property expressions below
    /// reach the entity through e.Entity, while the lookup filters are written against the target
    /// entity directly.
    /// </summary>
    public class CashTransactionTypeViewModelConfigurator : ViewModelConfigurator<CashTransactionType, int>
    {
        /// <summary>
        /// Takes the caption id from the Code of the given entity, so a type with code TR01 is
        /// captioned from TR01; the entity is passed on untyped to the base helper.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Shared by the first seven fields; its caption function returns an empty string and
            // its grid wraps a properties layout builder created with null.
            var flowCodeForEditGroup = new PropertyGroup(() => string.Empty,
                                                    new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null))
                                                    );

            DefineOrdered(e => e.Entity.Code).SetGroup(flowCodeForEditGroup);
            DefineOrdered(e => e.Entity.Description).SetGroup(flowCodeForEditGroup);
            // Category and SubCategory are edited as drop-down lists of their own entity types,
            // each passed the flag true.
            DefineOrdered(e => e.Entity.Category).SetGroup(flowCodeForEditGroup)
                                                 .SetDropDownListEntity(typeof(CashTransactionCategory), true);
            DefineOrdered(e => e.Entity.SubCategory).SetGroup(flowCodeForEditGroup)
                                                    .SetDropDownListEntity(typeof(CashTransactionSubCategory), true);
            DefineOrdered(e => e.Entity.Delivery).SetGroup(flowCodeForEditGroup);
            DefineOrdered(e => e.Entity.HasInterco).SetGroup(flowCodeForEditGroup);
            // Kept in a variable so its lookup can be constrained and formatted after the filter
            // list is built.
            var mirrorTypeProperty = DefineOrdered(e => e.Entity.MirrorType).SetGroup(flowCodeForEditGroup);
            // Each six-part entry holds two paths to the same property (the second created with an
            // extra null argument), the Equal operator as a string, a null path and two flags.
            // Passed to SetPropertyFilteredBy, they tie the MirrorType lookup to Category and
            // SubCategory. The two entries differ only in the property and the fifth element,
            // false for Category and true for SubCategory.
            var dependanciesByCodeAndCat = new List<System.Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>();
            dependanciesByCodeAndCat.Add(System.Tuple.Create<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(
                PropertyPathInfo.Create<CashTransactionType, CashTransactionCategory>(e => e.Category),
                PropertyPathInfo.Create<CashTransactionType, CashTransactionCategory>(e => e.Category, null), FilterOperator.Equal.ToStringEnum(), null, false, false));
            dependanciesByCodeAndCat.Add(System.Tuple.Create<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(
                PropertyPathInfo.Create<CashTransactionType, CashTransactionSubCategory>(e => e.SubCategory),
                PropertyPathInfo.Create<CashTransactionType, CashTransactionSubCategory>(e => e.SubCategory, null), FilterOperator.Equal.ToStringEnum(), null, true, false));
            // Lookup entries use the pattern "{0} - {1}" with Code then Category, so a type with
            // code TR01 reads "TR01 - " followed by its category.
            mirrorTypeProperty.SetPropertyFilteredBy(dependanciesByCodeAndCat, null)
                              .SetLookupDisplayProperty("{0} - {1}", new PropertyPathInfo[]
                              {
                                  new PropertyPathInfo((Expression<Func<CashTransactionType, string>>)(e => e.Code)),
                                  new PropertyPathInfo((Expression<Func<CashTransactionType, CashTransactionCategory>>)(e => e.Category))
                              });
            // Holds the six triples; unlike the first group, its grid layout is also passed true,
            // null and 3.
            var valueGroup = new PropertyGroup(() => string.Empty, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null, 3));
            // Only the flow field of each triple gets a visible label; the description and budget
            // fields after it suppress theirs.
            var dbFlowProperty = DefineOrdered(e => e.Entity.DbFlow).SetGroup(valueGroup).SetDisplayName(BL.SR.Debit);
            var dbFlowEFB = new EntityFilterParametersBuilder<FlowCode, int>();
            // Limits the debit flow lookup to FlowCode rows whose subcategory direction equals
            // Debit. The enum is cast to int and formatted with "d", so an underlying value of 1
            // would be sent as the string "1".
            dbFlowEFB.Add(entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, ((int)TrxDirection.Debit).ToString("d"));
            dbFlowProperty.SetLookupPropertyFilters(dbFlowEFB);

            DefineOrdered(e => e.Entity.DbDscr).SetGroup(valueGroup).SetLabelSupress();

            // Budget lookups filter on Category.Direction using BudgetCategoryDirection, a
            // separate enum from the TrxDirection used for flows.
            var dbBudgProperty = DefineOrdered(e => e.Entity.DbBudg).SetGroup(valueGroup).SetLabelSupress();
            var dbBudgEFB = new EntityFilterParametersBuilder<BudgetCode, int>();
            dbBudgEFB.Add(entity => entity.Category.Direction, FilterOperator.Equal, ((int)BudgetCategoryDirection.Debit).ToString("d"));
            dbBudgProperty.SetLookupPropertyFilters(dbBudgEFB);

            // The credit triple mirrors the debit one, with Credit in both of its filters.
            var crFlowProperty = DefineOrdered(e => e.Entity.CrFlow).SetGroup(valueGroup).SetDisplayName(BL.SR.Credit);
            var crFlowEFB = new EntityFilterParametersBuilder<FlowCode, int>();
            crFlowEFB.Add(entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, ((int)TrxDirection.Credit).ToString("d"));
            crFlowProperty.SetLookupPropertyFilters(crFlowEFB);

            DefineOrdered(e => e.Entity.CrDscr).SetGroup(valueGroup).SetLabelSupress();

            var crBudgProperty = DefineOrdered(e => e.Entity.CrBudg).SetGroup(valueGroup).SetLabelSupress();
            var crBudgEFB = new EntityFilterParametersBuilder<BudgetCode, int>();
            crBudgEFB.Add(entity => entity.Category.Direction, FilterOperator.Equal, ((int)BudgetCategoryDirection.Credit).ToString("d"));
            crBudgProperty.SetLookupPropertyFilters(crBudgEFB);

            // Defines the DevA debit object itself, without a group, before its nested Flw, Dscr
            // and Bdg members are placed in the value group.
            DefineOrdered(e => e.Entity.DebitDevA);

            // Instead of SetDisplayName, this calls SetDisplay with the key "DebitDevA", the BL.SR
            // type, 10000 and several null or false arguments. The CreditDevA, DebitDevB and
            // CreditDevB flow fields repeat this call with their own keys.
            var debitDevA_FlowProperty = DefineOrdered(e => e.Entity.DebitDevA.Flw).SetGroup(valueGroup)
                .SetDisplay(false, false, null, null, "DebitDevA", 10000, null, typeof(BL.SR), null);
            // Each property gets its own filter builder instance, even where the filter matches
            // the one already set on DbFlow.
            var dba_debitFlowEFB = new EntityFilterParametersBuilder<FlowCode, int>();
            dba_debitFlowEFB.Add(entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, ((int)TrxDirection.Debit).ToString("d"));
            debitDevA_FlowProperty.SetLookupPropertyFilters(dba_debitFlowEFB);

            DefineOrdered(e => e.Entity.DebitDevA.Dscr).SetGroup(valueGroup).SetLabelSupress();

            var dba_bdgProperty = DefineOrdered(e => e.Entity.DebitDevA.Bdg).SetGroup(valueGroup).SetLabelSupress();
            var dba_bdgEFB = new EntityFilterParametersBuilder<BudgetCode, int>();
            dba_bdgEFB.Add(entity => entity.Category.Direction, FilterOperator.Equal, ((int)BudgetCategoryDirection.Debit).ToString("d"));
            dba_bdgProperty.SetLookupPropertyFilters(dba_bdgEFB);

            // CreditDevA follows the same parent-then-three-fields pattern, with Credit in both
            // filters.
            DefineOrdered(e => e.Entity.CreditDevA);

            var creditDevA_FlowProperty = DefineOrdered(e => e.Entity.CreditDevA.Flw).SetGroup(valueGroup)
                .SetDisplay(false, false, null, null, "CreditDevA", 10000, null, typeof(BL.SR), null);
            var cra_creditFlowEFB = new EntityFilterParametersBuilder<FlowCode, int>();
            cra_creditFlowEFB.Add(entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, ((int)TrxDirection.Credit).ToString("d"));
            creditDevA_FlowProperty.SetLookupPropertyFilters(cra_creditFlowEFB);

            DefineOrdered(e => e.Entity.CreditDevA.Dscr).SetGroup(valueGroup).SetLabelSupress();

            var cra_bdgProperty = DefineOrdered(e => e.Entity.CreditDevA.Bdg).SetGroup(valueGroup).SetLabelSupress();
            var cra_bdgEFB = new EntityFilterParametersBuilder<BudgetCode, int>();
            cra_bdgEFB.Add(entity => entity.Category.Direction, FilterOperator.Equal, ((int)BudgetCategoryDirection.Credit).ToString("d"));
            cra_bdgProperty.SetLookupPropertyFilters(cra_bdgEFB);

            // DevB repeats the DevA pattern, debit side first, again defining the parent object
            // before its members.
            DefineOrdered(e => e.Entity.DebitDevB);

            var debitDevB_FlowProperty = DefineOrdered(e => e.Entity.DebitDevB.Flw).SetGroup(valueGroup)
                .SetDisplay(false, false, null, null, "DebitDevB", 10000, null, typeof(BL.SR), null);
            var dbb_debitFlowEFB = new EntityFilterParametersBuilder<FlowCode, int>();
            dbb_debitFlowEFB.Add(entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, ((int)TrxDirection.Debit).ToString("d"));
            debitDevB_FlowProperty.SetLookupPropertyFilters(dbb_debitFlowEFB);

            DefineOrdered(e => e.Entity.DebitDevB.Dscr).SetGroup(valueGroup).SetLabelSupress();

            var dbb_bdgProperty = DefineOrdered(e => e.Entity.DebitDevB.Bdg).SetGroup(valueGroup).SetLabelSupress();
            var dbb_bdgEFB = new EntityFilterParametersBuilder<BudgetCode, int>();
            dbb_bdgEFB.Add(entity => entity.Category.Direction, FilterOperator.Equal, ((int)BudgetCategoryDirection.Debit).ToString("d"));
            dbb_bdgProperty.SetLookupPropertyFilters(dbb_bdgEFB);

            // Last triple; its flow and budget filters use Credit, as on every Cr and Credit field
            // above.
            DefineOrdered(e => e.Entity.CreditDevB);

            var creditDevB_FlowProperty = DefineOrdered(e => e.Entity.CreditDevB.Flw).SetGroup(valueGroup)
                .SetDisplay(false, false, null, null, "CreditDevB", 10000, null, typeof(BL.SR), null);
            var crb_creditFlowEFB = new EntityFilterParametersBuilder<FlowCode, int>();
            crb_creditFlowEFB.Add(entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, ((int)TrxDirection.Credit).ToString("d"));
            creditDevB_FlowProperty.SetLookupPropertyFilters(crb_creditFlowEFB);

            DefineOrdered(e => e.Entity.CreditDevB.Dscr).SetGroup(valueGroup).SetLabelSupress();

            var crb_bdgProperty = DefineOrdered(e => e.Entity.CreditDevB.Bdg).SetGroup(valueGroup).SetLabelSupress();
            var crb_bdgEFB = new EntityFilterParametersBuilder<BudgetCode, int>();
            crb_bdgEFB.Add(entity => entity.Category.Direction, FilterOperator.Equal, ((int)BudgetCategoryDirection.Credit).ToString("d"));
            crb_bdgProperty.SetLookupPropertyFilters(crb_bdgEFB);
        }


    }
}
