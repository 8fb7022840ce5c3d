/*
 * Defines two calculated amount columns for RcnBnkFlow2Flow rows, created in the constructor so
 * the cached collections built from them never see null. Each column pairs an amount with the
 * row's debit flag and a currency. Formatting goes through one direction converter resolved from
 * the IoC container.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL.Extensions;

namespace BRADEREX.Cash.BL.Data
{
    public partial class RcnBnkFlow2FlowFileConfig : MiroLin.Tech.BL.CalcFields.BaseCalcFieldsConfig<RcnBnkFlow2Flow, long, object>
    {
        public RcnBnkFlow2FlowFileConfig()
        {
            InitFields();
        }

        /// <summary>
        /// Amount in the account master's currency; only InitFields assigns it, because the setter
        /// is private.
        /// </summary>
        public MiroLin.Tech.BL.CalcFields.IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }

        /// <summary>
        /// Transaction amount in the transaction's own currency.
        /// </summary>
        public MiroLin.Tech.BL.CalcFields.IEntityViewColumnConfig TrnAmountFormatted { get; private set; }

        private void InitFields()
        {
            // Resolved once and shared by both columns. The later cast to IDirectionConverter
            // throws InvalidCastException if the registered object does not implement that
            // interface.
            var cashDirectionConverter = MiroLin.BL.IocContainer.Get<ICashDirectionConverter>();
            // The explicit cast expects the helper to return a CalculatedColumnConfig for this
            // entity and key type; any other result throws here, during construction.
            CntrvAmountFormatted = (MiroLin.Tech.BL.CalcFields.CalculatedColumnConfig<RcnBnkFlow2Flow, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlow2Flow, long>(
                entity => entity.Ent.Amount,
                entity => entity.Ent.IsDebit,
                entity => entity.Ent.Account.Master.Currency,
                nameof(CntrvAmountFormatted),
                SR.Amount,
                (MiroLin.BL.Direction.IDirectionConverter)cashDirectionConverter,
                0,
                false,
                false,
                false);
            // Same call as above except for the amount, currency, name and caption arguments.
            TrnAmountFormatted = (MiroLin.Tech.BL.CalcFields.CalculatedColumnConfig<RcnBnkFlow2Flow, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlow2Flow, long>(
                entity => entity.Ent.TrnAmount,
                entity => entity.Ent.IsDebit,
                entity => entity.Ent.TrnCurrency,
                nameof(TrnAmountFormatted),
                SR.TrnAmount,
                (MiroLin.BL.Direction.IDirectionConverter)cashDirectionConverter,
                0,
                false,
                false,
                false);
        }
    }
}
