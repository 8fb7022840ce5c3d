/*
 * A view model that is itself an Employee, copying data in and out through the shared mapper.
 * Initialize fills this instance from an entity, and MapToModel writes it back onto Owner, so
 * Owner must be set to an Employee before MapToModel is called. Managers and Subordinates start as
 * empty sets.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using AutoMapper;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
	public class EmployeeVM : BRADEREX.GeneralSetup.BL.Employee, IViewModel<BRADEREX.GeneralSetup.BL.Employee>, IViewModel
	{
        public EmployeeVM()
        { }
        public IEntity Owner { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<BRADEREX.GeneralSetup.BL.Employee, EmployeeVM>(entity as BRADEREX.GeneralSetup.BL.Employee, this);
        }

        public bool UseVMValidationOnModelBind { get; set; }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map<EmployeeVM, BRADEREX.GeneralSetup.BL.Employee>(this, Owner as BRADEREX.GeneralSetup.BL.Employee);
        }

        public bool Default { get; set; } = true;
		public bool WithExtenders { get; set; } = true;
		public ISet<EmployeeRelation> Managers { get; set; } = new HashSet<EmployeeRelation>();
		public ISet<EmployeeRelation> Subordinates { get; set; } = new HashSet<EmployeeRelation>();
	}

}
