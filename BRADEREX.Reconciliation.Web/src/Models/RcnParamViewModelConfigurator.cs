/*
 * Configures the edit card for RcnPrm entities. It keeps the base display setup, then places eight
 * entity properties in one General group in a fixed order and attaches editors to some of them.
 * Each property is built by Define and wrapped in nested static Set calls. The innermost call is
 * applied first, and each outer call receives its result.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnParamViewModelConfigurator :
        PredefinedContainerViewModelConfigurator<RcnPrm, long>
    {
        /// <summary>
        /// The card caption is taken from the entity's Code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // pos orders the fields. Code gets 0 and every later field pre-increments, giving Name
            // 1, IsPredefined 2, PrmType 3, PropertyPath 4, AllowMultipleValue 5, IsCalculated 6
            // and Rules 7. A field inserted mid-list shifts every field after it.
            int pos = 0;
            var general = new PropertyGroup(() => SR.General);

            var prmCodeEd =
                GroupPropertyDescriptor.SetGroup(
                    PropertyOrderPropertyDescriptor.SetPropertyOrder(
                        Define(e => e.Entity.Code), pos), general);
            GroupPropertyDescriptor.SetGroup(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(
                    Define(e => e.Entity.Name), ++pos), general);

            // IsPredefined takes its label from the SR.IsPredefined resource.
            GroupPropertyDescriptor.SetGroup(
                DisplayNamePropertyDescriptor.SetDisplayName(
                    PropertyOrderPropertyDescriptor.SetPropertyOrder(
                        Define(e => e.Entity.IsPredefined), ++pos), SR.IsPredefined), general);
            // PrmType is edited as a custom string list filled from
            // CustomStringListHelper.GetSystemTypesList, and its data type is set to
            // "CustomStringList".
            var prmTypeEd =
                DataTypePropertyDescriptor.SetCustomDataType(
                    CustomStringListPropertyDescriptor.SetCustomStringList(
                        GroupPropertyDescriptor.SetGroup(
                            PropertyOrderPropertyDescriptor.SetPropertyOrder(
                                Define(e => e.Entity.PrmType), ++pos), general),
                        CustomStringListHelper.GetSystemTypesList, true), "CustomStringList", CustomType.None);
            // PropertyPath is shown as a tree of properties. The entity types for the tree come
            // from EntityMetaDataManager.GetEntitiesTypeClassIds.
            var propertyPathEd =
                PropertyPathDataPropertyDescriptor.SetPropertyPathEntityTypes(
                    CustomTypePropertyDescriptor.SetCustomType(
                        GroupPropertyDescriptor.SetGroup(
                            PropertyOrderPropertyDescriptor.SetPropertyOrder(
                                Define(e => e.Entity.PropertyPath), ++pos), general), CustomType.TreeView),
                    EntityMetaDataManager.GetEntitiesTypeClassIds, TreeType.Properties);
            GroupPropertyDescriptor.SetGroup(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(
                    Define(e => e.Entity.AllowMultipleValue), ++pos), general);
            GroupPropertyDescriptor.SetGroup(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(
                    Define(e => e.Entity.IsCalculated), ++pos), general);
            // Rules gets an order and the General group like the others, but it is flagged to be
            // skipped.
            var rpRulesEd =
                SkipPropertyDescriptor.SetToSkip(
                    GroupPropertyDescriptor.SetGroup(
                        PropertyOrderPropertyDescriptor.SetPropertyOrder(
                            Define(e => e.Entity.Rules), ++pos), general), true);                     
        }
    }
}
