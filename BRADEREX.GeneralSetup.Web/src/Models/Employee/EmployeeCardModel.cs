/*
 * Supplies the card's name and its entity title, taken from BL.SR, for an employee card configured
 * by EmployeeViewModelConfigurator.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
    public class EmployeeCardModel : ConfiguredCardModel<EmployeeViewModelConfigurator>
    {
        public override string GetCardName()
        {
            return "EmployeeCard";
        }

        public override string GetEntityTitle()
        {
            return BL.SR.Employee;
        }
    }
}
