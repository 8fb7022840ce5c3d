/*
 * Adapts the employee attachment helper to the generic controller helper and forwards its two
 * employee operations to it. The constructor wraps the injected Lazy in a new Lazy of the base
 * interface type, so the employee helper is still resolved only on first use.
 */
namespace BRADEREX.GeneralSetup.Web.Controllers
{
	using MiroLin.BL;
	using MiroLin.BL.WindsorTools;
	using MiroLin.Web.ViewModels;
	using MiroLin.Web.Controllers.AttachmentController;
	using System.Web.Mvc;
	using ALRIMEX.Web.Main.Controllers.EditController;
	using ALRIMEX.Web.Main.Controllers.AttachmentController;
	using BRADEREX.GeneralSetup.BL;
	using AutoMapper;

	public class EmployeeControllerHelper : EntityWithAttachmentsControllerHelper
		<
			Employee,
			Models.Employee.EmployeeVM,
			int,
			EmployeeFileStore
		>,
		IEmployeeViewEntityWithAttachmentsHelper
	{
		/// <summary>
		/// Null if the helper handed to the base is not the employee type; both forwarding methods
		/// below rely on this cast succeeding.
		/// </summary>
		protected IEmployeeViewEntityWithAttachmentsHelper EmployeeAttachmentsHelper {
			get {
				return EntityWithAttachmentHelper as IEmployeeViewEntityWithAttachmentsHelper;
			}
		}

		public EmployeeControllerHelper(
			System.Lazy<ISessionHelper> sessionHelper,
			System.Lazy<IMvcSessionStorage> mvcSessionStorage,
			System.Lazy<IRepository<Employee, int>> repository,			
			System.Lazy<IViewRepository<Models.Employee.EmployeeVM, int>> viewRepository,
			System.Lazy<IRepository<EmployeeFileStore, long>> fileStoreRepository,
			System.Lazy<IEmployeeViewEntityWithAttachmentsHelper> entityWithAttachmentHelper
		) : base(
			sessionHelper, mvcSessionStorage, repository, viewRepository, fileStoreRepository, new System.Lazy<IViewEntityWithAttachmentsHelper<EmployeeFileStore>>(() => { return entityWithAttachmentHelper.Value; })
		) { }

		/// <summary>
		/// Pure forwarding to the injected employee helper, with no checks of its own.
		/// </summary>
		public void EditEmployee(Employee entity, Employee prevVerEntity) {
			EmployeeAttachmentsHelper.EditEmployee(entity, prevVerEntity);
		}
		public EmployeeFileStore GetAttachedPicture(Models.Employee.EmployeeVM entity) {
			return EmployeeAttachmentsHelper.GetAttachedPicture(entity);
		}
	}
}
