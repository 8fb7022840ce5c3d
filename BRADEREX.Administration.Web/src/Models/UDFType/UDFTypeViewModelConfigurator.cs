/*
 * Configures the edit card for UDF types. The card's caption is taken from the entity's Code, and
 * EntityType is left off the card after the base display setup runs.
 */
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.UDF;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Administration.Web.Models.UDFType
{
    public class UDFTypeViewModelConfigurator : ViewModelConfigurator<MiroLin.Tech.BL.UDF.UDFType, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The selector reads Code from the wrapped entity, so each card's caption follows its
            // type's code.
            return GetCaptionIdFromEntity((EntityWithExtenders<MiroLin.Tech.BL.UDF.UDFType, long> x) => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The referenced entity's System.Type is no card field (its members were posted and the binder could not make a Type).
            Define(e => e.Entity.EntityType).SetToSkip();
        }
    }
}
