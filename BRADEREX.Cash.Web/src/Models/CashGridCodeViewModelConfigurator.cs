/*
 * Sets up the display of a CashGridCode entity. The base custom display setup runs first, then Id
 * and Description are defined in that order and both are placed in one shared property group.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models
{
	public class CashGridCodeViewModelConfigurator : ViewModelConfigurator<CashGridCode, string>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			var identGroup = new PropertyGroup(null, false, string.Empty, true, true, true);

			this.DefineOrdered(e => e.Entity.Id).SetGroup(identGroup);
			this.DefineOrdered(e => e.Entity.Description).SetGroup(identGroup);
		}
	}
}
