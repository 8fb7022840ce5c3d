/*
 * Configurator for HeavyJobLog view models whose InitializeActions override is empty, so it adds
 * no actions to the card model whatever customAvailability is passed.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using System;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    public class HeavyJobLogViewModelConfigurator : ViewModelConfigurator<HeavyJobLog, Int64>
    {
        #region InitializeReadOnlyActions

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
        }
        #endregion
    }
}
