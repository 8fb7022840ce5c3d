using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>The balancing transfer template's card is captioned by its template's code (the card answered 500 on the caption's path).</summary>
        [TestMethod]
        public void BalancingTransferTemplateCard_IsCaptionedByItsCode()
        {
            var card = new ViewEntityWithExtenders<BalancingTransferEntityTemplateVm, int> { Entity = new BalancingTransferEntityTemplateVm { Code = "BTT1" } };
            StringAssert.EndsWith(new BalancingTransferTemplateViewModelConfigurator().GetCaptionId(card), "=BTT1");
        }
    }
}
