/*
 * Lays out the interest rate card, placing the index rate, the date and the three rates in one
 * group with orders 0 to 4 from the pre-incremented counter.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.InterestRate
{
    public class InterestRateViewModelConfigurator : ViewModelConfigurator<BL.InterestRate, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            int order = 0;
            var group = new PropertyGroup();
            this.Define(e => e.Entity.IndexRate).SetPropertyOrder(order).SetGroup(group);
            this.Define(e => e.Entity.Date).SetPropertyOrder(++order).SetGroup(group);
            // The min and max HTML attributes are added to the field's existing attributes rather
            // than replacing them; Lender gets the same pair.
            this.Define(e => e.Entity.Borrower).SetPropertyOrder(++order).SetGroup(group).SetAdditionalHtmlAttributes(new { min = 1, max = 6}, AdditionType.AddToExisting, true);
            this.Define(e => e.Entity.Lender).SetPropertyOrder(++order).SetGroup(group).SetAdditionalHtmlAttributes(new {min = 1, max = 6}, AdditionType.AddToExisting, true);
            // Average also gets extra CSS classes alongside min and max, and the averageRate
            // script is attached only for edit mode.
            this.Define(e => e.Entity.Average).SetPropertyOrder(++order).SetGroup(group).SetAdditionalHtmlAttributes(new {@class = "label-not-required ui-calc-read-loading right-align", min = 1, max = 6 }, AdditionType.AddToExisting, true).SetJSfileStd("averageRate", CardMode.Edit);
        }


    }
}
