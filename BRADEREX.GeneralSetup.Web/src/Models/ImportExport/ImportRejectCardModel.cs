/*
 * Card model for import rejects. All of its layout comes from the type argument, so the card's
 * fields, order and groups are the ones set in ImportReject2SByViewModelConfigurator.
 */
using MiroLin.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.ImportExport
{
    public class ImportRejectCardModel : ConfiguredCardModel<ImportReject2SByViewModelConfigurator>
    {
    }
}
