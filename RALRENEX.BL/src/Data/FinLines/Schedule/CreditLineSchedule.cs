/*
 * Binds the generic schedule row, its NHibernate mapping and its validator to CreditLine as the
 * owner type, and adds no members of its own. The mapping passes the prefix "CL", so the base
 * mapping names the row table "CL_SCHDL" and the cash-flow link table "CLSCHDL_2CSFL". The
 * validator inherits the base rules unchanged, so a schedule without Ccy fails.
 */
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Setup;

namespace RALRENEX.BL.Data.FinLines.Schedule
{
    [ClassId("1D3EAA2E-47D0-44B8-806D-9359B0886CF0")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.None, false, 33)]
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class CreditLineSchedule : FinLineSchedule<CreditLine>
    {
    }

    public class CreditLineScheduleNhibMap : FinLineScheduleNhibMap<CreditLineSchedule, CreditLine>
    {
        private const string _TABLE_NAME = "CL";

        public CreditLineScheduleNhibMap() : base(_TABLE_NAME)
        {

        }
    }

    public class CreditLineScheduleValidator : FinLineScheduleValidator<CreditLineSchedule, CreditLine>
    {
        public CreditLineScheduleValidator() : base()
        {
        } 
    }
}
