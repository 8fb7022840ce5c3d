/*
 * Defines the authorization-line schedule entity, its mapping and its validator by closing the
 * generic fin-line schedule base types over AuthorizationLine; only the mapping adds code, a
 * constructor passing its table name to the base.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Modularity;
using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Data.FinLines.Schedule
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [ClassId("B753B7CB-05FD-419D-A3D4-726BD6154742")]
    [EntityCategory(typeof(MainDataCategoryDI), order: 35)]
    public class AuthorizationLineSchedule : FinLineSchedule<AuthorizationLine>
    {

    }

    public class AuthorizationLineScheduleNhibMap : FinLineScheduleNhibMap<AuthorizationLineSchedule, AuthorizationLine>
    {
        /// <summary>
        /// Table name handed to the base map constructor; changing it changes which table the
        /// schedule maps to.
        /// </summary>
        const string _TABLE_NAME = "AL";
        public AuthorizationLineScheduleNhibMap() : base(_TABLE_NAME) { }
    }

    public class AuthorizationLineScheduleValidator : FinLineScheduleValidator<AuthorizationLineSchedule, AuthorizationLine>
    {
    }
}
