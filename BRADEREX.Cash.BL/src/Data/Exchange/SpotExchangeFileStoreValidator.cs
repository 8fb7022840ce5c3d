using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.Exchange {
    /// <summary>
    /// Класс-валидатор для <see cref="SpotExchangeFileStore"/>
    /// </summary>
    public class SpotExchangeFileStoreValidator : BaseFileStoreValidator<SpotExchangeFileStore>
    {
    }
}
