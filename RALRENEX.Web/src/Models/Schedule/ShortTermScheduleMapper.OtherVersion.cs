/*
 * Narrows the DI schedule mapper to short-term schedules and short-term parents through generic
 * constraints. It adds no members, so discount and straight-loan mappers inherit its behavior
 * unchanged.
 */
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule.ShortTerm;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using NHibernate.Validator.Constraints;
using MiroLin.BL;

namespace RALRENEX.Web.Models.Schedule
{
    public class ShortTermScheduleMapper<TEntity, TParent> : BaseDIScheduleMapper<TEntity, TParent>
                                                                    where TEntity : ShortTermSchedule
                                                                    where TParent : BaseShortTerm
    {
    }
}
