/*
 * Configures the card view for a CashRcnPrm parameter, whose caption comes from its Code.
 * InitializeCustomDisplay first runs the base setup. It then puts every defined property into one
 * General group, with a display order that increases by one for each property. The Rules
 * collection is defined but marked to be skipped.
 */
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.Web.ViewModelConfiguration;
using static ALRIMEX.Web.Main.SR;
using MiroLin.BL;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnParamViewModelConfigurator : PredefinedContainerViewModelConfigurator<CashRcnPrm, long>
    {
        public override string GetCaptionId(object entity)
        {
            // Derives the caption from the wrapped entity's Code property.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs first, and the definitions below are applied after it.
            base.InitializeCustomDisplay();

            // The counter starts at 0 for Code, and each prefix increment gives the next property
            // the next slot. That makes Name 1, IsPredefined 2, PrmType 3, PropertyPath 4,
            // AllowMultipleValue 5, IsCalculated 6 and Rules 7.
            int CurrentOrder = 000;
            var pgSP = new PropertyGroup(() => General);

            Define(e => e.Entity.Code).SetPropertyOrder(CurrentOrder).SetGroup(pgSP);
            Define(e => e.Entity.Name).SetPropertyOrder(++CurrentOrder).SetGroup(pgSP);
            // The display name for IsPredefined comes from the MiroLin.Tech.BL resource entry
            // rather than the local one.
            Define(e => e.Entity.IsPredefined).SetPropertyOrder(++CurrentOrder).SetGroup(pgSP).SetDisplayName(MiroLin.Tech.BL.SR.IsPredefined);

            Define(e => e.Entity.PrmType).SetPropertyOrder(++CurrentOrder).SetGroup(pgSP)
                .SetCustomStringList(CustomStringListHelper.GetSystemTypesList);

            // PropertyPath uses the PropertyPath custom editor, and its allowed entity types come
            // from the GetEntitiesTypeClassIds method group.
            Define(e => e.Entity.PropertyPath).SetPropertyOrder(++CurrentOrder).SetGroup(pgSP).SetCustomType(CustomType.PropertyPath)
                .SetPropertyPathEntityTypes(EntityMetaDataManager.GetEntitiesTypeClassIds);

            Define(e => e.Entity.AllowMultipleValue).SetPropertyOrder(++CurrentOrder).SetGroup(pgSP);

            Define(e => e.Entity.IsCalculated).SetPropertyOrder(++CurrentOrder).SetGroup(pgSP);

            // Rules still takes an order slot and a group even though SetToSkip is applied.
            Define(e => e.Entity.Rules)
                .SetToSkip().SetPropertyOrder(++CurrentOrder).SetGroup(pgSP);

        }
    }
}
