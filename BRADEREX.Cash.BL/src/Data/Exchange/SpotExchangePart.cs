using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    #region Editability

    /// <summary>
    /// Transaction editability
    /// </summary>
    public class SpotExchange_Editability :
        TransactionCashFlowsGenerator_Editability<SpotExchange, SpotExchangeGeneralInfo,
        SpotExchangeParticipants, SpotExchangeProperties, TransactionAdditionalInfo, CashTransactionType>
    {
    }

    #endregion Editability

    #region Udf

    /// <summary>
    /// SpotExchange UDF
    /// </summary>
    [ClassId("B10A0540-1FD9-476D-80DD-4D75B58F12D1")]
    public class SpotExchangeUDF : EntityUDF<SpotExchange, long>
    {
    }

    /// <summary>
    /// SpotExchangeUDF Nhibnate mapping class
    /// </summary>
    public class SpotExchangeUDFNhibMap : EntityUDFNhibMap<SpotExchangeUDF, SpotExchange, long>
    {
    }

    /// <summary>
    /// SpotExchangeUDF validation class
    /// </summary>
    public class SpotExchangeUDFValidator : EntityUDFValidator<SpotExchangeUDF, SpotExchange, long>
    {
    }
    #endregion Udf
}
