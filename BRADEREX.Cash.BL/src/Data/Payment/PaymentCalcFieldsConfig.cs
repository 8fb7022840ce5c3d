/*
 * Builds the column configuration for payment transfer views. It takes the base configuration's
 * columns and adds one more, a status-notes column computed from each transfer's Warnings.
 * GetAllConfigsImpl adds StatusNotes as it stands, so the column is null unless InitFieldsImpl has
 * already run.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Warnings;
using System.Web;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentCalcFieldsConfig<TPaymentTransfer> : BaseEntityWithWarningsCalcFieldsConfig<TPaymentTransfer, long, object>
        where TPaymentTransfer : PaymentTransferBase
    {
        public IEntityViewColumnConfig StatusNotes { get; private set; }

        protected override IEnumerable<IEntityViewColumnConfig> GetAllConfigsImpl()
        {
            IEnumerable<IEntityViewColumnConfig> configs = base.GetAllConfigsImpl();

            ((List<IEntityViewColumnConfig>)configs).Add(StatusNotes);

            return configs;
        }

        protected override void InitFieldsImpl()
        {
            var props = new[]
            {
                new SubPropertyConfig<TPaymentTransfer>(t => t.Warnings, false)
            };

            // trn[0] is the value of the first sub-property, Warnings. A null or non-string value
            // becomes an empty string, and the result is HTML-encoded before display.
            StatusNotes = CalculatedColumnConfig<TPaymentTransfer, long, object>.Create(props, (trn, _) =>
            {
                return HttpUtility.HtmlEncode((trn[0] as string ?? String.Empty));
            }, "StatusWarnings", BRADEREX.Cash.BL.SR.LifecycleStatusNotes, typeof(string), null, null);


            // StatusNotes is created before the base fields are set up.
            base.InitFieldsImpl();
        }
    }
}
