/*
 * Edit controller for LetterRule records with an action that generates letters from the selected
 * rules. The action runs the letter generator once for each chosen rule id and then redirects to
 * the AccAuthLetters controller. FillActions exposes the action as a toolbar button under the
 * Letters subgroup.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Linq;
using MiroLin.BL.Localization;
using MiroLin.Web.Models;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// The key type is int, unlike the long keys used by the delegation entities.
    /// </summary>
    public class LetterRuleController : BaseEditController<LetterRule, LetterRule, int, LetterRuleIndexModel, LetterRuleCardModel, LetterRuleRights>
	{
        public LetterRuleController(Lazy<IBaseEditControllerHelper<LetterRule, LetterRule, int>> controllerHelper)
            : base(controllerHelper)
		{
		}

        [HttpGet]
        [DisplayEntityName("GenerateByRule", typeof(SR))]
        public virtual ActionResult GenerateByRule(Guid? filter, int[] ids)
        {
            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }
            
            IEnumerable<long> mailIdsAll = new List<long>();
            // Calls LetterGenerator.GenerateLettersByRule once per selected rule, in array order.
            foreach (var id in ids)
            {
                mailIdsAll = mailIdsAll.Union(LetterGenerator.GenerateLettersByRule(id));
            }

            // After generation, the user is sent to the letters list.
            return RedirectTo(null, controllerName: "AccAuthLetters");
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            base.FillActions(model);

            // Multiple selection passes the checked rule ids to GenerateByRule. The button is
            // placed in the Letters subgroup.
            model.AddToolBarAction(() => GenerateByRule(null, null), ActionSelectionType.Multiple, false, null, null, ButtonType.Tetriary, null, false, true, -2147483647, -2147483644).SetSubGroupName(() => MiroLin.Web.SR.Letters);
        }
    }
}
