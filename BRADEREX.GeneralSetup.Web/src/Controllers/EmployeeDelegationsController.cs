using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.EmployeeDelegations;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>Контроллер (МВЦ) для работы с делегированиями сотрудников</summary>
    public class EmployeeDelegationsController
        : BaseEditController<
            EmployeeDelegations, 
            EmployeeDelegationsVM, 
            long, 
            EmployeeDelegationsIndexModel, 
            EmployeeDelegationsCardModel, 
            EmployeeDelegationsRights
        >
    {
        /// <summary>Конструктор</summary>
        public EmployeeDelegationsController(Lazy<IBaseEditControllerHelper<EmployeeDelegations, EmployeeDelegationsVM, long>> controllerHelper)
            : base (controllerHelper)
        {
        }
    }
}
