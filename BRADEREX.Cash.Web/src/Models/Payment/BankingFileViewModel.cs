/*
 * Defines the banking file view model, which inherits the entity's own properties and adds a set
 * of transfer view models, and the mapping profile that fills that set. Initialize copies an
 * entity into the view model. MapToModel copies it back into Owner, so Owner must be set before
 * MapToModel is called.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace BRADEREX.Cash.Web.Models.Payment
{
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModels;
    using BRADEREX.Cash.BL.Data.Payment;
    using MiroLin.Web.ViewModelConfiguration.Metadata;

    [DisplayEntityName("BankingFile", typeof(BRADEREX.Cash.BL.SR))]
    public class BankingFileVM : BankingFile, IViewModel<BankingFile>
    {
        public bool Default { get; set; }

        public IEntity Owner { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public ISet<TreasuryTransferVM> Trns { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BankingFile, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, this.Owner as BankingFile);
        }
    }

    public class BankingFileProfile : BaseViewModelProfile<BankingFile, BankingFileVM>
    {
        public BankingFileProfile()
            : base()
        {
            // Both transfer members are skipped by the automatic member mapping. AfterMap then
            // gives Trns a fresh set on every mapping and maps the entity's Transfers into it,
            // while the inherited Transfers is not mapped.
            this.MapEntitytoVM
                .ForMember(vm => vm.Transfers, opt => { opt.Ignore(); })
                .ForMember(vm => vm.Trns, opt => { opt.Ignore(); })
                /*
				 * Entity => VM
				 */
                .AfterMap((e, vm) => {
                    vm.Trns = new HashSet<TreasuryTransferVM>();
                    ViewModelHelper.Mapper.Map(e.Transfers, vm.Trns);
                })
                ;
		}
    }
}
