/*
 * Produces client column templates for a premiums grid by passing each request to one
 * BaseGridModelHelper, always measured against PremiumDTO.
 */
using System;
using MiroLin.Tech.BL;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    public class PremiumsGridModel
    {
        private readonly BaseGridModelHelper _gridModelHelper = new BaseGridModelHelper();

        public string GetColumnClientTemplate(string name, Type type)
        {
            // The name is passed twice, and the modifier None and GridShowMode.Auto are fixed for
            // every column.
            return _gridModelHelper.GetValueClientTemplateStr(name, type, typeof(PremiumDTO), name,
                MiroLin.Tech.BL.EntityProjectionSettings.ViewColumnModifier.None, GridShowMode.Auto);
        }
    }
}
