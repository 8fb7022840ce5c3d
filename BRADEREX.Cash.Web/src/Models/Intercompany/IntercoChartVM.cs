/*
 * Exposes an intercompany chart entity as an editable graph view model, with its companies as
 * vertices and its links as edges. The AutoMapper profile builds the chart model and the company
 * set when loading, and its AfterMap rebuilds the entity's companies and links from the posted
 * vertices and edges when saving. GetEdgeData and InitChartModel turn links and their currency
 * pairs into chart data, optionally limited to one currency id. The configurator lays the view
 * model out on three ordered pages and hides the raw collections, because their content travels
 * through ChartModel and Cmps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.Web.Controllers;
using IntercoChart = BRADEREX.Cash.BL.Intercompany.IntercoChart;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    [DisplayEntityName(nameof(IntercoChart), typeof(GeneralSetup.BL.SR))]
    public class IntercoChartVM : IntercoChart, IViewModel<IntercoChart>
    {
        /// <summary>
        /// This flag and WithExtenders are skipped by the configurator, so they never appear in the
        /// generated display.
        /// </summary>
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        /// <summary>
        /// Filled by ToChartModel when loading; saving reads its Vertices and Edges, so it must be
        /// set before MapToModel runs.
        /// </summary>
        public IntercoChartModel ChartModel { get; set; }

        /// <summary>
        /// The distinct companies of the chart, which serves as the vertex source of the chart
        /// model.
        /// </summary>
        public ISet<Company> Cmps { get; set; }

        #region IViewModel implementation

        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        /// <summary>
        /// Because of the as cast, an entity that is not an IntercoChart reaches the mapper as
        /// null.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as IntercoChart, this);
        }

        /// <summary>
        /// Writing back into Owner triggers the profile's AfterMap, which reconciles companies and
        /// links, so Owner must already hold the edited IntercoChart.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as IntercoChart);
        }

        #endregion


        /// <summary>
        /// Returns one anonymous object per pair, with codes for display and invariant-formatted
        /// ids. For example, a link with two pairs in different currencies yields two elements with
        /// a null ccy, but only one when ccy matches one of them.
        /// </summary>
        public static object GetEdgeData(IntercoChartLink link, string ccy = null)
        {
            if (link == null)
            {
                throw new ArgumentNullException(nameof(link));
            }

            List<object> res = new List<object>();

            IEnumerable<IntercoChartLinkPair> pairs = ccy == null ? link.Pairs : link.Pairs.Where(x => x.Ccy.Id == ccy).ToHashSet();

            foreach (var p in pairs)
            {
                res.Add(new
                {
                    from = p.From.Master.Code,
                    to = p.To.Master.Code,
                    isDefault = p.IsDefault,
                    currency = p.Ccy.Id,
                    fromId = p.From.Id.ToStringInvariant(),
                    toId = p.To.Id.ToStringInvariant()
                });
            }

            return res.ToArray();
        }

        /// <summary>
        /// The checks run in this order, so a null chart leaves the model untouched even when the
        /// model is null; a null model throws only if a chart was given.
        /// </summary>
        public static void InitChartModel(BaseChartModel model, IntercoChart chart, string ccy = null)
        {
            if (chart == null)
            {
                return;
            }

            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }


            // Vertex ids are company ids, not chart-company ids; AfterMap parses them back as int
            // and matches them against Cmp.Id.
            foreach (var c in chart.Companies)
            {
                model.Vertices.Add(new ChartVertex
                {
                    Id = c.Cmp.Id.ToStringInvariant(),
                    Name = c.Cmp.Code,
                    Description = c.Description,
                    Group = c.Group,
                    GroupDescription = c.GroupDescription
                });
            }

            // With a currency given, only links that have at least one pair in it become edges, so
            // no edge ends up with empty data.
            IEnumerable<IntercoChartLink> links = ccy == null ? chart.Links : chart.Links.Where(x => x.Pairs.Any(p => p.Ccy.Id == ccy)).ToHashSet();

            foreach (IntercoChartLink d in links)
            {
                // The edge id is the link id, which AfterMap uses to reload the stored link; From
                // and To carry company ids that AfterMap parses as int.
                model.Edges.Add(new ChartEdge
                {
                    Id = d.Id.ToStringInvariant(),
                    From = d.From.Id.ToStringInvariant(),
                    To = d.To.Id.ToStringInvariant(),
                    Data = GetEdgeData(d, ccy)
                });
            }
        }
    }

    #region AutoMapper Profiles

    public class IntercoChartVMProfile : BaseViewModelProfile<IntercoChart, IntercoChartVM>
    {
        public IntercoChartVMProfile()

        {
            // The entity collections are not copied into the view model; the graph reaches the
            // client only through Cmps and ChartModel.
            this.MapEntitytoVM
                .ForMember(dest => dest.Companies, opts => opts.Ignore())
                .ForMember(dest => dest.Links, opts => opts.Ignore())
                .ForMember(dest => dest.Cmps, opts => opts.MapFrom(src => ToCmps(src)))
                .ForMember(dest => dest.ChartModel, opts => opts.MapFrom(src => ToChartModel(src)));

            // Ignoring the collections keeps AutoMapper from replacing the tracked sets; AfterMap
            // reconciles them item by item instead.
            this.MapVMtoEntity
                .ForMember(dest => dest.Companies, opts => opts.Ignore())
                .ForMember(dest => dest.Links, opts => opts.Ignore())
                .AfterMap((vm, e) =>
                {
                    IRepository<IntercoChartLink, long> repL = IocContainer.Get<IRepository<IntercoChartLink, long>>();
                    IRepository<Company, int> repCmp = IocContainer.Get<IRepository<Company, int>>();

                    IRepository<IntercoChartCmp, long> repC = IocContainer.Get<IRepository<IntercoChartCmp, long>>();


                    List<IntercoChartCmp> toAddC = new List<IntercoChartCmp>();

                    List<long> toUpdate = new List<long>();

                    foreach (ChartVertex cc in vm.ChartModel.Vertices)
                    {
                        // An unparsable vertex id leaves id at 0, which sends it down the creation
                        // branch below.
                        int.TryParse(cc.Id, out int id);

                        IntercoChartCmp c = e.Companies.FirstOrDefault(x => x.Cmp.Id == id);

                        if (id == 0 || c == null)
                        {
                            c = repC.CreateNewTemplate();
                            c.Cmp = repCmp.Get(id);
                            toAddC.Add(c);
                        }
                        else
                        {
                            // Records existing chart companies that still have a vertex, so the
                            // removal pass below keeps them.
                            toUpdate.Add(c.Id);
                        }
                        // These values are copied onto both reused and newly created chart
                        // companies.
                        c.Description = cc.Description;
                        c.Group = cc.Group;
                        c.GroupDescription = cc.GroupDescription;
                    }

                    // ToList takes a snapshot so that removing items does not change the
                    // collection being enumerated. Removal runs before the new items are added;
                    // done the other way round, the new templates, which are absent from toUpdate,
                    // would be removed again.
                    foreach (IntercoChartCmp rootFile in e.Companies.Where(x => !toUpdate.Contains(x.Id)).ToList())
                    {
                        e.Companies.Remove(rootFile);
                    }

                    foreach (IntercoChartCmp vCmp in toAddC)
                    {
                        e.Companies.Add(vCmp);
                    }

                    // The view model's own set is cleared and refilled, then assigned to the
                    // entity, so afterwards both refer to the same set instance.
                    ISet<IntercoChartLink> links = vm.Links;

                    links.Clear();

                    foreach (ChartEdge d in vm.ChartModel.Edges)
                    {
                        // An edge id that parses as a long other than 0 reloads the stored link. Any
                        // other id, such as one the client assigned to a new edge, creates a new link.
                        IntercoChartLink root = long.TryParse(d.Id, out long id) && id != 0 ? repL.Get(id) : repL.CreateNewTemplate();

                        // Unlike vertex ids, endpoint ids go through int.Parse, so a non-numeric
                        // From or To throws a FormatException and aborts the mapping.
                        root.From = repCmp.Get(int.Parse(d.From));
                        root.To = repCmp.Get(int.Parse(d.To));

                        links.Add(root);
                    }

                    e.Links = links;

                });
        }

        /// <summary>
        /// Duplicate companies collapse into one entry according to the set's equality for Company.
        /// </summary>
        private static ISet<Company> ToCmps(IntercoChart src)
        {
            HashSet<Company> hashSet = new HashSet<Company>();

            foreach (IntercoChartCmp c in src.Companies)
            {
                hashSet.Add(c.Cmp);
            }

            return hashSet;
        }

        /// <summary>
        /// No currency is passed to InitChartModel, so the model holds every link with all its
        /// pairs.
        /// </summary>
        private static IntercoChartModel ToChartModel(IntercoChart src)
        {
            IntercoChartModel res = new IntercoChartModel
            {
                EdgeDataTemplateId = "intercoChartEdgeData",
                VertexSource = new PropertyPathInfo(typeof(IntercoChartVM), nameof(IntercoChartVM.Cmps))
            };

            IntercoChartVM.InitChartModel(res, src);

            return res;
        }
    }

    #endregion

    public class IntercoChartViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<IntercoChartVM, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The caption comes from the chart's Code.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            {
                PageGroup mainInfo = new PageGroup();

                // The post-increment gives the pages orders 0, 1 and 2 in the order they are
                // created.
                int ind = 0;
                Page generalInfo = new Page(() => GeneralSetup.Web.SR.GeneralInfo, ind++, true);
                Page companies = new Page(() => GeneralSetup.BL.SR.Companies, ind++);
                Page chart = new Page(() => GeneralSetup.BL.SR.Chart, ind++);

                DefineOrdered(e => e.Entity.Code).SetPageToGroup(mainInfo, generalInfo);
                DefineOrdered(e => e.Entity.Description).SetPageToGroup(mainInfo, generalInfo);
                DefineOrdered(e => e.Entity.DefaultCcy).SetPageToGroup(mainInfo, generalInfo).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(e => e.Id);

                MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters cmpFilterParameters = new MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters();

                // Applies a Null filter on the path Cmp.Id of IntercoChartCmp to the company
                // lookup.
                cmpFilterParameters.AddFilter(new PropertyPathInfo(typeof(IntercoChartCmp), nameof(IntercoChartCmp.Id), nameof(IntercoChartCmp.Cmp)), FilterOperator.Null);

                // Company rows are filtered by this chart's Id, compared for equality with
                // Owner.Id of IntercoChartCmp.
                DefineOrdered(e => e.Entity.Cmps)
                    .SetPageToGroup(mainInfo, companies)
                    .SetPropertyFilteredBy(PropertyPathInfo.Create<IntercoChartVM, long>(e => e.Id, null),
                        new PropertyPathInfo(typeof(IntercoChartCmp), "Owner.Id", "Cmp"),
                        null,
                        FilterOperator.Equal.ToStringEnum(),
                        true,
                        false)
                    .SetLookupPropertyFilters(cmpFilterParameters);

                // The chart model uses the custom data type IntercoChart instead of a standard
                // editor.
                DefineOrdered(e => e.Entity.ChartModel).SetPageToGroup(mainInfo, chart).SetCustomDataType("IntercoChart");
            }

            // The raw collections and helper members are hidden because their content is edited
            // through Cmps and ChartModel.
            Define(e => e.Entity.Companies).SetToSkip();
            Define(e => e.Entity.Links).SetToSkip();
            Define(e => e.Entity.Owner).SetToSkip();
            Define(e => e.Entity.Default).SetToSkip();
            Define(e => e.Entity.WithExtenders).SetToSkip();
        }
    }
}
