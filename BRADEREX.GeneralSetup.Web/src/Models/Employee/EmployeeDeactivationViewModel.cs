/*
 * Employee deactivation view model whose MapToModel override is empty and does not call the base
 * implementation.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
    using MiroLin.BL;
    using MiroLin.Web.ViewModels;

    public class EmployeeDeactivationViewModel : DeactivationMainViewModel<BL.Employee, int, BL.EmployeeDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }
}
