/*
 * Registers how the unbound cash balance chart structure is displayed: after the base setup, it
 * defines the grouping choice, the decimal shortening flag and the Id property in that sequence.
 */
namespace BRADEREX.Cash.Web.Models.Balances {
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.Web.Models.Setup;
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using ALRIMEX.Web.Main.Models.FilterGridModel;

    public class CashBalanceChartStructureVmConfigurator : EntityUnboundStructureVmConfiguratorBase<CashBalanceChartStructure> {
       protected override void InitializeCustomDisplay() {
            base.InitializeCustomDisplay();
            // The post-increment gives GroupingType the current PropertyOrder value and
            // ShortenDecimal the next one, so swapping these lines swaps their display order. Id
            // gets no explicit order.
            DefineOrdered(x => x.GroupingType).SetDropDownListEntity(typeof(CashBalanceChartAccountsGroupingType), true).SetPropertyOrder(PropertyOrder++);
            DefineOrdered(x => x.ShortenDecimal).SetPropertyOrder(PropertyOrder++);
            DefineOrdered(x => x.Id);
        }
    }
}
