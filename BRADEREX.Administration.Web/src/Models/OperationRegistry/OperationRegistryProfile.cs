/*
 * Sets up the two-way AutoMapper mapping between OperationRegistry and OperationRegistryVm, with
 * special handling for the task name and the job link.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.OperationRegistry
{
    /// <summary>
    /// Настройка маппинга полей и свойств.
    /// </summary>
    public class OperationRegistryProfile : BaseViewModelProfile<MiroLin.Tech.BL.RecEngine.OperationRegistry, OperationRegistryVm>
    {
        public OperationRegistryProfile()
        {
            // TaskName is left out of member mapping and set in AfterMap. It becomes an empty
            // string when the entity has no Job, and otherwise the localized name for the job's
            // HandlerName.
            MapEntitytoVM
            .ForMember(vm => vm.TaskName, opt => 
              {
                  opt.Ignore();
                  return;
              })
              .AfterMap((e, vm) => //Entity=>ViewModel
              {
                  //расчет представления
                  vm.TaskName = e.Job == null ? string.Empty : JobHandlerHelper.GetLocalizedName(e.Job.HandlerName);
              })

            ;
            // Job is never copied back from the view model, so the entity's job link is left as it
            // was.
            MapVMtoEntity
             .ForMember(e => e.Job, opt=>
              {
                  opt.Ignore();
              })
            ;
        }
    }
}
