/*
 * Employee deactivation configurator that adds no settings of its own, so everything comes from
 * the generic deactivation configurator.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Web.ViewModels;

    public class EmployeeDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<EmployeeDeactivationViewModel, BL.Employee, int>
    {
    }
}
