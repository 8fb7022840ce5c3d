using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    /// <summary>
    /// Файлы транзакции 
    /// </summary>
    [MiroLin.BL.Localization.DisplayResourceAttribute(typeof(GeneralSetup.BL.SR))]
    [ClassId("42BF22F4-D3B7-4788-B80A-657906EFCC68")]
    public class SpotExchangeFileStore : BaseFileStore<SpotExchange>
    {
    }
}
