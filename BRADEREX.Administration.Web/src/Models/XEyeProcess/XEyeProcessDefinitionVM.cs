/*
 * View model for a process definition. Initialize copies an entity's values onto this instance
 * through the shared mapper, and MapToModel copies them back onto Owner. Owner must therefore be
 * set before MapToModel is called.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
	public class XEyeProcessDefinitionVM : XEyeProcessDefinition, IViewModel<XEyeProcessDefinition>
	{
		#region Implementation of IViewModel<out XEyeProcessDefinition>

		public IEntity Owner { get; set; }

		public bool UseVMValidationOnModelBind { get; set; }
		public bool WithExtenders { get; set; }

		public void Initialize(IEntity entity)
		{ ViewModelHelper.Mapper.Map(entity as XEyeProcessDefinition, this); }

		public void MapToModel()
		{ ViewModelHelper.Mapper.Map(this, Owner as XEyeProcessDefinition); }

		#endregion Implementation of IViewModel<out XEyeProcessDefinition>
		
		/// <summary>
		/// Starts as true for every new instance.
		/// </summary>
		public bool Default { get; set; } = true;
	}
}
