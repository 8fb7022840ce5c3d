/*
 * Declares the AvailabilityCondition repository over Account2Cash. It finds conditions by account
 * and flow code and works out value dates from a calendar, a transaction date and formulas.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using System;

namespace BRADEREX.Cash.BL.Setup;

public interface IAvailabilityConditionRepository : IBestMatchTriangleRepository<AvailabilityCondition, long, Account2Cash>
{
    DateTime GetValueDateForAvlblCondition(BaseCalendar calendar, DateTime trxDate, string[] formulas);
    AvailabilityCondition GetAvailabilityConditionByAccountFlowCode(int? flowCodeId, long? accountId);
    //for testing purpose only pls
    DateTime GetValueDate(DateTime trxDate, int? flowCodeId, long? accountId);
}
