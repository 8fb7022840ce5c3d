/*
 * Lays out the transaction limits card after the base display setup: transaction code, validation
 * limit, authorization limit and reference currency, all in one property group built on a full
 * responsive grid layout. The two limits get a two-character maxlength and the reference currency
 * is read-only.
 */
namespace BRADEREX.Cash.Web.Models.Setup.Payment
{
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Setup.Transaction;
    using BRADEREX.Cash.BL.Setup.Payment;

    public class TransactionLimitsVMconfigurator : ViewModelConfigurator<TransactionLimitsVM, short>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // A single group holds every field, so they share one layout; its title is an empty
            // string.
            var group1 = new PropertyGroup(null, new FullResponsiveGridLayoutBuilder(false, null, 4), string.Empty, false);

            DefineOrdered(e => e.Entity.TransactionCode).SetGroup(group1);
            // maxlength is passed as an HTML attribute, so the browser's text input takes at most
            // two characters, such as 99 but not 100.
            DefineOrdered(e => e.Entity.ValidationLimit).SetGroup(group1).SetAdditionalHtmlAttributes(new
            {
                @maxlength = 2
            });
            DefineOrdered(e => e.Entity.AuthorizationLimit).SetGroup(group1).SetAdditionalHtmlAttributes(new
            {
                @maxlength = 2
            });
            // ReferenceCurrency is read-only because it is not mapped from the entity; the index
            // model supplies it as a calculated column.
            DefineOrdered(e => e.Entity.ReferenceCurrency).SetGroup(group1).SetReadOnly(true);

        }
    }
}
