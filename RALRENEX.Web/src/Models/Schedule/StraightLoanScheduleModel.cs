/*
 * Schedule model for straight loans on top of the short-term schedule model. Financing status
 * comes from a business-layer service resolved from the IoC container. Validation, recalculation
 * and export links point at StraightLoanController and StraightLoanScheduleController. Edit mode
 * offers recalculate and export, while view-only offers export alone. The file also closes the
 * short-term mapper over StraightLoanSchedule and StraightLoan.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using AutoMapper;
using NHibernate.Type;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using ALRIMEX.Web.Main.Controllers.ExtentionController;

namespace RALRENEX.Web.Models.Schedule
{
    public class StraightLoanScheduleModel : ShortTermScheduleModel
    {
        /// <summary>
        /// Both arguments go to the base model unchanged.
        /// </summary>
        public StraightLoanScheduleModel(bool prepaidInterests, DateTime endDate)
            : base(prepaidInterests, endDate)
        {
        }

        /// <summary>
        /// The service is resolved from the container on every call and its answer is not kept, so
        /// each call asks the service again.
        /// </summary>
        protected override bool IsFinancing()
        {
            return
                IocContainer
                    .Get<IDITransactionBaseBL<StraightLoan, StraightLoanSchedule>>()
                    .IsFinancing();
        }

        public override string GetValidateUrl()
        {
            return ControllerTools.GetControllerActionLink<StraightLoanController>
                        (eReference => eReference.Validate(null)
                        );
        }

        public override string GetRecalculateAllUrl()
        {
            return ControllerTools.GetControllerActionLink<StraightLoanController>
                        (eReference => eReference.RecalculateScheduleAll(null)
                        );
        }

        /// <summary>
        /// Recalculate comes first, then export through the IUserExportController&lt;long&gt;
        /// extension action on the schedule controller.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new[]
            {
                new PaymentScheduleAction
                {
                    Name = SR.Recalculate,
                    Url = ControllerTools.GetControllerActionLink<StraightLoanController>(eReference => eReference.RecalculateSchedule(null)),
                    Handler = GetEventsHandlerBase() + "recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<StraightLoanScheduleController, IUserExportController<long>>(x => x.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport"
                }
            };
        }

        /// <summary>
        /// View-only mode keeps export but drops Recalculate.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new[]
            {
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<StraightLoanScheduleController, IUserExportController<long>>(x => x.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport"
                }
            };
        }

        public override string GetScheduleExortModalUrl()
        {
            return ControllerTools.GetControllerActionLink<StraightLoanScheduleController>(x => x.GetExcelSettingsModal(true, null));
        }
    }

    /// <summary>
    /// Binds the generic short-term mapper to straight-loan schedules and their StraightLoan
    /// parent, with no added members.
    /// </summary>
    public class StraightLoanScheduleMapper : ShortTermScheduleMapper<StraightLoanSchedule, StraightLoan>
    {
    }
}
