/*
 * Describes how AccAuthLetterUserTemplate (int key) appears on a card. Code, Description and
 * Category share one "Design definition" group, ordered 0, 1 and 2. Ver and Id are registered only
 * as hidden inputs. The card's action panel is placed at the top after the base actions are built.
 */
using System;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    public class AccAuthLetterUserTemplateConfigurator :
        ViewModelConfigurator<AccAuthLetterUserTemplate, int>
    {
        #region Override Inherited

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var designBelongingCardGroup = new PropertyGroup(() => "Design definition", true);

            // The first property takes i (0) and each later one takes ++i (1, 2). Inserting a
            // property must keep this pre-increment pattern, or two properties end up sharing an
            // order.
            var i = 0;
            this.Define(entity => entity.Entity.Code)
                .SetPropertyOrder(i)
                .SetGroup(designBelongingCardGroup)
                .SetDisplayName(SR.Code);

            this.Define(entity => entity.Entity.Description)
                .SetPropertyOrder(++i)
                .SetGroup(designBelongingCardGroup)
                .SetDisplayName(SR.Description);

            this.Define(entity => entity.Entity.Category)
                .SetPropertyOrder(++i)
                .SetGroup(designBelongingCardGroup)
                .SetDisplayName(SR.Category);


            // Ver and Id get no group or order; they are only declared as hidden inputs.
            this.Define(entity => entity.Entity.Ver)
                .SetHiddenInput(false, true);

            this.Define(entity => entity.Entity.Id)
                .SetHiddenInput(false, true);
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Base actions are initialised first, so the top placement set next overrides any
            // placement the base may have chosen.
            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }

        #endregion

    }

}
