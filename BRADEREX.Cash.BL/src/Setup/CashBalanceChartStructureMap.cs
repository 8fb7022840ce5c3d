
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;


using AME = AutoMapper;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Permet la gestion des autres entités en lien avec cette entité.
    /// </summary>
    public class CashBalanceChartStructureMap : AME.Profile
    {
        /// <summary>
        /// Mapping.
        /// </summary>
        public CashBalanceChartStructureMap()
        {
            // A same-type map lets one chart setting be copied onto another.
            this.CreateMap<CashBalanceChartStructure, CashBalanceChartStructure>();
        }
    }
}
