/*
 * Declares the attachment helper contract for employees by combining the generic view, entity,
 * file and base attachment helper interfaces over EmployeeFileStore with IDisposable, and adds two
 * employee-specific members.
 */
using System;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
    public interface IEmployeeViewEntityWithAttachmentsHelper : MiroLin.Web.Controllers.AttachmentController.IViewEntityWithAttachmentsHelper<BRADEREX.GeneralSetup.BL.EmployeeFileStore>, MiroLin.Tech.BL.IEntityWithAttachmentsHelper<BRADEREX.GeneralSetup.BL.EmployeeFileStore>, MiroLin.Tech.BL.IFileAttachmentHelper, MiroLin.Tech.BL.IBaseAttachmentHelper<MiroLin.Tech.BL.AttachedFileStore>, System.IDisposable
    {
        /// <summary>
        /// Takes both the edited employee and its previous version.
        /// </summary>
        void EditEmployee(BRADEREX.GeneralSetup.BL.Employee entity, BRADEREX.GeneralSetup.BL.Employee prevVerEntity);

        /// <summary>
        /// Returns the attached picture for an employee view model.
        /// </summary>
        BRADEREX.GeneralSetup.BL.EmployeeFileStore GetAttachedPicture(BRADEREX.GeneralSetup.Web.Models.Employee.EmployeeVM entity);
    }
}
