/*
 * View model for an entity warning. Initialize fills this instance from a warning entity through
 * the shared mapper, and MapToModel writes the values back onto Owner. Owner must be set before
 * MapToModel runs.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.ViewModels.Warnings
{
	public class EntityWarningsVM : EntityWarning, IViewModel<EntityWarning>
	{

		#region Implementation of IViewModel<out EntityWarning>

		/// <summary>
		/// Has no initializer, so it starts false.
		/// </summary>
		public bool Default { get; set; }

		public IEntity Owner { get; set; }

		public bool WithExtenders { get; set; }

		public bool UseVMValidationOnModelBind { get; set; }
		public void Initialize(IEntity entity)
		{
			// The as cast passes null to the mapper when the entity is not an EntityWarning.
			ViewModelHelper.Mapper.Map(entity as EntityWarning,this);
		}

		public void MapToModel()
		{
			ViewModelHelper.Mapper.Map(this,Owner as EntityWarning);
		}

		#endregion Implementation of IViewModel<out EntityWarning>

	
	}
}
