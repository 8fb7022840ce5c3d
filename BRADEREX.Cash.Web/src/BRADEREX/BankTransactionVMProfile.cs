/*
 * Configures both directions of the mapping between a bank transaction and its view model. Toward
 * the view, a transient entity gets a fresh imported origin, Results is skipped and the detail key
 * is copied. Toward the entity, the detail is reloaded by that key when missing.
 */
using System.Web;

namespace BRADEREX {
	namespace Cash {
		namespace Web {
			namespace Models { 
				using MiroLin.BL;
				using MiroLin.Web.ViewModels;
				using MiroLin.Tech.BL;
				using MiroLin.Tech.BL.RecEngine;
				using BL = BRADEREX.Cash.BL.Data;
				using GsBL = BRADEREX.GeneralSetup.BL;
				using AutoMapper;
				using System.Linq.Expressions;

				public class BankTransactionVMProfile : BaseViewModelProfile<BL.BankTransaction, BankTransactionVM> {
					public BankTransactionVMProfile() : base() {
						this.MapEntitytoVM
							.ForMember(vm => vm.Origin, opt =>
							opt.MapFrom(e => e.IsTransient(null) ? new BL.BankTransactionOrigin(new ImportedOrigin()) : e.Origin)
							)
							.ForMember(vm => vm.Results, opt => opt.Ignore())

							.ForMember(vm => vm.BnkFileEntryDetailsId, opt => opt.MapFrom(e => e.BnkFileEntryDetails.Id))
							
							.AfterMap((e, vm) => {
							// Gives the VM's detail the entity's statement entry as its Owner, so
							// the Owner-based getters have an entry to read.
							if (vm.BnkFileEntryDetails != null)
								{
									vm.BnkFileEntryDetails.Owner = e.BnkFileEntryDetails.Owner;
								}
							})
							;
						this.MapVMtoEntity
							.ForMember(e => e.Results, opt => opt.Ignore())
							.ForMember(e => e.BnkFileEntryDetails, opt => opt.Ignore())
							.AfterMap((vm, e) => {
								// The reload runs only when a key was posted and the entity has no
								// detail yet, so an existing detail is kept.
								if (vm.BnkFileEntryDetailsId.HasValue && e.BnkFileEntryDetails==null)
								{
									e.BnkFileEntryDetails = MiroLin.BL.IocContainer.Get<IRepository<GsBL.BankArea.BnkFileStatementEntryDetails, long>>().Get(vm.BnkFileEntryDetailsId.Value);
								}
								if (e.BnkFileEntryDetails == null)
									return;
								// Reached only when a detail exists, so its Owner is passed to
								// Unproxy only in that case.
								MiroLin.BL.IocContainer.Get<ISessionHelper>()
									.Unproxy<GsBL.BankArea.BnkFileStatementEntry>(e.BnkFileEntryDetails.Owner);
						});
					}
				}

			}
		}
	}
}
