/*
 * Sets up the security policy card. GetCaptionId takes the caption from the entity's Code.
 * InitializeCustomDisplay spreads the properties across three pages of one page group.
 * InitializeActions keeps the base actions and moves the panel to the top. Both initialization
 * methods run their base setup first. Property order comes from one counter that advances after
 * each Define, so it keeps counting across pages instead of restarting.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;

namespace BRADEREX.Administration.Web.Models.SecurityPolicyModels
{
    using SR = ALRIMEX.Web.Main.SR;
	public class SecurityPolicyViewModelConfigurator : PredefinedContainerViewModelConfigurator<SecurityPolicy, long>
	{
		/// <summary>
		/// Идентификатор заголовка по коду сущности
		/// </summary>
		public override String GetCaptionId(Object entity)
		{
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		/// <summary>
		/// Настройка дополнительных свойств для моделей отображения
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

            var infoGroup = new PageGroup(0, true);

            // Because pageOrder is pre-incremented, the pages get orders 0, 1 and 2. Only the
            // first page is created with true as its last argument.
            int pageOrder = 0;
            var infoPage = new Page(() => SR.GeneralInformation, pageOrder, true);
            var securityPage = new Page(() => SR.Security, ++pageOrder, false);
            var rolesPage = new Page(() => SR.AccessPermissions, ++pageOrder, false);

            // order++ hands out 0 to Id and 1 to Code, continuing up to 6 for IsGlobal, then 7 for
            // Rights and 8 for SecuritiesBy. Inserting a Define in the middle shifts every later
            // property's order.
            int order = 0;
            this.Define(e => e.Entity.Id)
							.SetPropertyOrder(order++)
							.SetPageToGroup(infoGroup, infoPage);

            this.Define(e => e.Entity.Code)
                .SetPropertyOrder(order++)
                .SetPageToGroup(infoGroup, infoPage);

            this.Define(e => e.Entity.Description)
                .SetPropertyOrder(order++)
                .SetPageToGroup(infoGroup, infoPage);

            // Notes is the only property given SetKendoEditor.
            this.Define(e => e.Entity.Notes)
                .SetPropertyOrder(order++)
                .SetKendoEditor()
                .SetPageToGroup(infoGroup, infoPage);

            this.Define(e => e.Entity.IsPredefined)
                .SetPropertyOrder(order++)
                .SetPageToGroup(infoGroup, infoPage);

            this.Define(e => e.Entity.IsDenyOnly)
                .SetPropertyOrder(order++)
                .SetPageToGroup(infoGroup, infoPage);

            this.Define(e => e.Entity.IsGlobal)
                .SetPropertyOrder(order++)
                .SetPageToGroup(infoGroup, infoPage);


            // Rights is the only property on the Security page, shown as a tree typed as a set of
            // FunctionalRight.
            this.Define(e => e.Entity.Rights)
                .SetTreeView(typeof(ISet<FunctionalRight>))
                .SetPropertyOrder(order++)
                .SetPageToGroup(infoGroup, securityPage);

            // SecuritiesBy is the only property on the Access permissions page, and it is marked
            // with the custom data type name "SecuritiesBy".
            this.Define(e => e.Entity.SecuritiesBy)
                .SetPropertyOrder(order++)
                .SetCustomDataType("SecuritiesBy")
                .SetPageToGroup(infoGroup, rolesPage);
        }

        /// <summary>
        /// Действия с карточками
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, Int32 customAvailability = 0)
		{
			if (model == null)
				throw new ArgumentNullException(nameof(model));

			base.InitializeActions(model, customAvailability);

			model.SetPanelPlacement(ActionPanelPlacement.Top);
		}
	}
}
