/*
 * Orders the card fields of any operation template. T is constrained to
 * OperationInfoTemplate<TParent>, so the same six properties exist for every parent type. The
 * orders run from 0 to 5 and match the column order of the operation grid.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// Card of a template operation: type, signature, limits, period, currency in that order.
    /// </summary>
    public class OperationTemplateViewModelConfigurator<T, TParent> : VMConfigurator<T, int>
        where T : OperationInfoTemplate<TParent>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // Unlike the grid, the card defines the whole related entities rather than their Code
            // or Id fields.
            Define(e => e.OperationType).SetPropertyOrder(0);
            Define(e => e.Signature).SetPropertyOrder(1);
            Define(e => e.LimitMin).SetPropertyOrder(2);
            Define(e => e.LimitMax).SetPropertyOrder(3);
            Define(e => e.Period).SetPropertyOrder(4);
            Define(e => e.Currency).SetPropertyOrder(5);
        }
    }
}
