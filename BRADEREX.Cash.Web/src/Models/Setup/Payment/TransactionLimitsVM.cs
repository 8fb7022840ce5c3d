using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Setup.Payment
{
    /// <summary>
    /// View model of a transaction's limits; the limits are amounts in the reference currency of the default area.
    /// </summary>
    public class TransactionLimitsVM : TransactionLimits, IViewModel<TransactionLimits>
    {
        /// <summary>The default area's reference currency, shown read-only beside the limits.</summary>
        public Currency ReferenceCurrency { get; set; } = IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;

        public IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as TransactionLimits, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as TransactionLimits);
        }

        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }
}
