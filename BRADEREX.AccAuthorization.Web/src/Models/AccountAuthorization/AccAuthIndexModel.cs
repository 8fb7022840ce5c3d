/*
 * Defines the predefined column sets, quick filters and default sorting for AccAuth read-only
 * lists keyed by long. Three views are configured separately: the default index view, the lookup
 * view and the property grid. Each adds its own columns in a fixed order. The default view is
 * built by an internal static method, so other code can reuse exactly the same setup. Every fill
 * method throws ArgumentNullException when given a null parameters object.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	[DisplayResource(typeof(SR))]
	public class AccAuthIndexModel : BaseReadOnlyModel<AccAuth, long>
	{
		/// <summary>
		/// Both arguments go unchanged to the base read-only model.
		/// </summary>
		public AccAuthIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
            // so the default predefined settings will be the same in both indextest model and the field selection
            FillDefPredefinedSettingsView(parametersView);
		}

        /// <summary>
        /// Add default pregedfined setting, used also by fieldSelection functionality.
        /// </summary>
        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Checked here as well as by callers, because this static method can be called
            // directly without going through the override.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Columns are added in call order. Account and Delegatee values are reached through
            // their Master navigation, so these paths depend on those related entities being
            // loaded.
            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);                                  //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);                //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);                 //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);                                   //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);                                             //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.StartDate);                                            //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.EndDate);                                              //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.Signature.Description);                                //default
            // The letters count column (AddColumnKeyMemberAggregate) is left out: this version aggregates no detail
            // entities reached through their key member.
            // Status and creation date come after the letter count.
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);                                               //default
            parametersView.AddColumn<AccAuth, long>(entity => entity.CreationDate);                                         //default

            // Adding details collections.
            parametersView.AddDetailMember<AccAuth, long, AccAuthLetter, long>((_, detailEntity) => detailEntity.Authorisations, 0L);            //default

            // Newest records come first by default because sorting is on CreationDate, descending.
            parametersView
                .AddSorting<AccAuth, long>(entity => entity.CreationDate, OrderDirection.Desc);
        }

        /// <summary>
        /// Compared with the default view, this adds LimitMin and shows Signature.Code instead of
        /// Signature.Description. It leaves out the dates and Status, so a lookup row identifies a
        /// record by account, delegatee, operation and limits.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)                                      // lookup view. also used when filtering
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);                                      //added
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);                    //added
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);                     //added
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);                                       //added
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMin);                                                 //added
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);                                                 //added
            parametersView.AddColumn<AccAuth, long>(entity => entity.Signature.Code);                                           //added
        }

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}

			// Every quick filter uses the same default operator and value, so the only difference
			// between them is the field. Only the delegatee's last name is filterable, even though
			// the views also show the first name.
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.Account.Master.Code, filterOperator: default(FilterOperator), value: "");
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last, filterOperator: default(FilterOperator), value: "");
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.OperationType.Code, filterOperator: default(FilterOperator), value: "");
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.LimitMin, filterOperator: default(FilterOperator), value: "");
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.LimitMax, filterOperator: default(FilterOperator), value: "");
			// Status and CreationDate are filterable here even though the lookup view does not
			// show them.
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.Status, filterOperator: default(FilterOperator), value: "");
			parametersFilter.AddFilter<AccAuth, long>(entity => entity.CreationDate, filterOperator: default(FilterOperator), value: "");
		}

        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            // The property grid starts with the delegatee's name, then account, operation type,
            // signature code and status; it shows no limits or dates.
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Signature.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);
        }
    }
}
