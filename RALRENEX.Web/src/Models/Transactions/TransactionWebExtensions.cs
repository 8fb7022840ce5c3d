/*
 * Builds a schedule view model from a movable leasing entity. Schedule rows are mapped through the
 * global AutoMapper instance, editing is switched off in some cases, and the model is initialized
 * last.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Models.Transactions
{
	public static class TransactionWebExtensions
	{
		public static MovableLeasingScheduleModel ToScheduleModel(this MovableLeasing src)
		{
			if (src == null) throw new ArgumentNullException("src");
			var model = new MovableLeasingScheduleModel();
			
			var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
			// The rows are sorted by TheorDate, so the model lists them in date order whatever
			// order the entity holds.
			foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
				model.Data.Add(mapper.Map<MovableLeasingSchedule, MovableLeasingScheduleItem>(item));

			// Editing is disabled when the repository finds a later version of this entity or the
			// participants have changed.
			if (IocContainer.Get<IDITransactionBaseRepository<MovableLeasing>>().GetNextVersion(src) != null || BaseTransactionDIValidator.IsChangeParticipants(src))
				model.Editable = false;

			// Init runs only after Data and Editable are filled.
			model.Init();
			return model;
		}
	}
}
