/*
 * Serves the intercompany chart editor: it registers the chart card script, returns the card view
 * for one chart link, and turns the connectors drawn on the chart into account pairs.
 * GenerateLinkPairs loads each saved link by its numeric id and sets its From and To companies
 * from the edge. It then passes the list, with the chosen currencies, to the chart repository's
 * GeneratePairs and returns each link's edge data as JSON so the client can redraw it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using MiroLin.BL.Serialization;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.BL;
using AutoMapper;
using MiroLin.Web;
using Newtonsoft.Json.Converters;

namespace BRADEREX.Cash.Web.Controllers {
	public class IntercoChartController : BaseEditController<IntercoChart, IntercoChartVM, long, IntercoChartIndexModel, IntercoChartCardModel, IntercoChartRights> {
		public IntercoChartController(Lazy<IBaseEditControllerHelper<IntercoChart, IntercoChartVM, long>> controllerHelper) : base(controllerHelper) { }

		protected override void InitializeScriptsForEdit() {
			base.InitializeScriptsForEdit();
			JavascriptHelper.AddCardScript(ViewData, "intercoChartCard");
		}

		[HttpPost]
		public virtual ActionResult GetLinkPairs(long linkId) {
			var linkRep = IocContainer.Get<IRepository<IntercoChartLink, long>>();
			// The card model is the configured link card also used by IntercoChartLinkController,
			// so its card name picks the view that renders the link.
			var model = CreateCardViewModel<ConfiguredCardModel<IntercoChartLinkViewModelConfigurator>>();
			return View(model.GetCardName(), linkRep.GetWithExtenders(linkId, EagerLoadingMode.None));
		}

		[HttpPost]
		public virtual ActionResult GenerateLinkPairs(List<ChartEdge> edges, string currencyId) {
			var result = DoActionWithJsonStatus(() => {
				var intercoChartRep = IocContainer.Get<IIntercoChartRepository>();
				var intercoChartLinkRep = IocContainer.Get<IRepository<IntercoChartLink, long>>();
				var companyRep = IocContainer.Get<IRepository<Company, int>>();
				var currencyRep = IocContainer.Get<IRepository<Currency, string>>();

				// A blank currency list ends the call with a failed message before any link is
				// loaded.
				if (string.IsNullOrWhiteSpace(currencyId)) {
					return JSON.SerializeObject(new { failed = "Please, choose currency for accounts pairs" }, new StringEnumConverter());
				}
				// Commas and semicolons both separate ids and empty entries are dropped, so
				// "EUR,USD;;GBP" gives three ids; ids with no matching currency are left out of
				// currs.
				var currencyIds = currencyId.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
				var currs = currencyRep.Queryable.Where(x => currencyIds.Contains(x.Id)).ToList();

				var iclinks = new List<IntercoChartLink>();
				foreach (var edge in edges) {
					IntercoChartLink iclink;
					// A non-numeric id marks a connector that has not been saved yet; the first
					// such edge stops the whole batch, so GeneratePairs runs only when every edge
					// has a saved id.
					if (long.TryParse(edge.Id, out long eid)) {
						iclink = intercoChartLinkRep.Get(eid, EagerLoadingMode.None);
					} else {
						return JSON.SerializeObject(new { failed = "Please, save all connectors before generating accounts pairs" }, new StringEnumConverter());
					}

					iclink.From = companyRep.Get(int.Parse(edge.From), EagerLoadingMode.None);
					iclink.To = companyRep.Get(int.Parse(edge.To), EagerLoadingMode.None);
					iclinks.Add(iclink);
				}
				intercoChartRep.GeneratePairs(iclinks, currs);

				var edges2 = new List<object>();
				foreach (var iclink2 in iclinks) {
					edges2.Add(IntercoChartVM.GetEdgeData(iclink2));
				}
				return JSON.SerializeObject(new {
					succeed = "Accounts pairs saved successfully",
					clinks = edges2.ToArray()
				}, new StringEnumConverter());
			});
			return Content(result, "application/json");
		}
	}
}
