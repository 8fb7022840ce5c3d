/*
 * Predefined detail view for user roles, marked with ViewApplicability Id "1" and named by
 * SR.DetailView. FillView adds Code, Description, a count of the linked security policies and the
 * XEyePolicy code. It registers the users' UserRoles member and the SecurityPolicies detail, and
 * it sorts by Code ascending.
 */
using System;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.UserRole
{
	/// <summary>
	/// Детальное представление
	/// </summary>
	[ViewApplicability(Id = "1")]
	public class ViewUserRoleDetailView : BasePredefinedView<MiroLin.Tech.BL.Users.UserRole, EntityViewParameters>
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="entityPathSuffix"></param>
		public ViewUserRoleDetailView(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get { return SR.DetailView; }
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				// Thrown before anything is added to the view.
				throw new System.ArgumentNullException("parametersView");
			}

			parametersView.AddColumn<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Code);
			parametersView.AddColumn<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Description); // Отображается в Роли пользователя в выпадающем списке в гриде пользователей

			// Counts the role's SecurityPolicies by their long Id into one column titled
			// SR.SecurityPolicies.
			parametersView.AddColumnDetailAggregate<MiroLin.Tech.BL.Users.UserRole, int, SecurityPolicy, long>(
				entity => entity.SecurityPolicies,
				detail => detail.Id,
				SR.SecurityPolicies,
				AggregateFunction.Count);

			// Follows the XEyePolicy reference to show that policy's Code.
			parametersView.AddColumn<MiroLin.Tech.BL.Users.UserRole>(entity => entity.XEyePolicy.Code);

			// Links roles to User entities through each user's UserRoles collection; the first
			// lambda parameter is not used.
			parametersView.AddDetailMember<MiroLin.Tech.BL.Users.UserRole, int, MiroLin.Tech.BL.Users.User, int>((@_, detailEntity) => detailEntity.UserRoles);
			parametersView.AddDetail<MiroLin.Tech.BL.Users.UserRole, int>(entity => entity.SecurityPolicies);

			parametersView.AddSorting<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Code, OrderDirection.Asc);
		}
	}
}
