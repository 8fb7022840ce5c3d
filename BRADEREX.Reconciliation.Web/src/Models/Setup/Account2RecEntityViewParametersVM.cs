/*
 * Adds two extra view parameters for reconciliation accounts: the ledger currency and the balance
 * date. The view model's constructor registers one getter/setter pair per parameter, keyed by
 * property name, that turns each value into a string and back. The mapper leaves both properties
 * out when mapping from stored entity view parameters. The configurator places them, after the
 * base display setup, in the entity-specific group with fixed display order, names, HTML data
 * attributes and, for currency, help text.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Web.GridConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
  public class Account2RecEntityViewParametersVM : ExtendedEntityViewParametersBaseVM<Account2RecEntityViewParametersVM>
  {
    public Currency Currency { get; set; }
    public string BalanceDate { get; set; }

    public Account2RecEntityViewParametersVM ()
    {
      // Currency is carried only by its Id. Reading a null Currency yields "", and setting builds
      // a new Currency holding nothing but that Id. BalanceDate passes through as the raw string.
      _params = new ExtederPropertyGetterSetter<Account2RecEntityViewParametersVM>[] {
        new ExtederPropertyGetterSetter<Account2RecEntityViewParametersVM>()
        {
          Code = nameof ( Currency ) ,
          GetVmProp = vm => vm.Currency?.Id ?? "" ,
          SetVmProp = ( vm , val ) => vm.Currency = new Currency () { Id = val } ,
          LocalizedName = MiroLin.BL.SR.LedgerCurrency
        }, new ExtederPropertyGetterSetter<Account2RecEntityViewParametersVM>()
        {
          Code = nameof (BalanceDate) ,
          GetVmProp = vm => vm.BalanceDate ,
          SetVmProp = ( vm , val ) => vm.BalanceDate = val ,
          LocalizedName = SR.BalanceDate
        }
      };
    }
  }

  public class Acc2RecViewParametersMapper : BaseViewModelProfile<MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters , Account2RecEntityViewParametersVM>
  {
    public Acc2RecViewParametersMapper ()
    {
      // Both extra properties are ignored in the entity-to-VM map, so mapping from
      // EntityViewParameters leaves them untouched.
      MapEntitytoVM.ForMember ( t => t.Currency , config => { config.Ignore (); } );
      MapEntitytoVM.ForMember ( t => t.BalanceDate , config => { config.Ignore (); } );
    }
  }

  public class Account2RecViewParametersVmConfigurator : EntitySpecificViewParametersVmConfigurator<Account2RecEntityViewParametersVM>
  {
    protected override void InitializeCustomDisplay ()
    {
      base.InitializeCustomDisplay();

      var group = this.GetEntitySpecificGroup();

      // Currency gets order 20, and the pre-increment below gives BalanceDate 21, so currency is
      // placed before the date.
      var propertyOrder = 20;

      Define ( t => t.Id )
        .SetHiddenInput ( false , true );

      Define ( t => t.Currency )
        .SetDisplayName ( MiroLin.BL.SR.LedgerCurrency )
        .SetPropertyOrder ( propertyOrder )
        .SetGroup ( group )
        .SetAdditionalHtmlAttributes ( new { data_enum_id = nameof ( Currency ) } )
        .SetHelpText ( MiroLin.Web.SR.Help_LedgerCurrency ( SR.CurrentBalanceInSingleCurrency ) );

      Define ( t => t.BalanceDate )
        .SetDisplayName ( SR.BalanceDate )
        .SetPropertyOrder ( ++propertyOrder )
        .SetGroup ( group )
        .SetAdditionalHtmlAttributes ( new { data_enum_id = nameof ( Account2RecEntityViewParametersVM.BalanceDate ) } );
    }
  }
}
