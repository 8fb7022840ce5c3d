using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>How a grid row's details are shown: the mode and the pages (tabs) holding the detail grids.</summary>
    public class GridModelDetailConfig
    {
        public DetailMode Mode { get; set; }

        public IEnumerable<GridModelDetailsPage> Pages { get; set; }
    }

    /// <summary>One page (tab) of a row's details.</summary>
    public class GridModelDetailsPage
    {
        public GridModelDetailsPage(long id, int order, string label)
        {
            Id = id;
            Order = order;
            Label = label;
        }

        public long Id { get; }

        public int Order { get; }

        public string Label { get; }

        public List<GridModelDetail> Grids { get; } = new List<GridModelDetail>();
    }

    /// <summary>One detail grid: where it loads from, its order on its page, its caption and header.</summary>
    public class GridModelDetail
    {
        public GridModelDetail(string loadUrl, short order, string label, string header)
        {
            LoadUrl = loadUrl;
            Order = order;
            Label = label;
            Header = header == null ? null : (Func<string>)(() => header);
        }

        public string LoadUrl { get; }

        public short Order { get; }

        public string Label { get; }

        /// <summary>The markup shown above the detail grid, none when the detail has no header.</summary>
        public Func<string> Header { get; }
    }
}
