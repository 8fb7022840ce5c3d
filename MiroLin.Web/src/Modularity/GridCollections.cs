using System.Collections;
using System.Collections.Generic;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Grid Command
    /// </summary>
    public class GridCommand
    {
        /// <summary>
        /// Number of rows per page requested by the grid.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Page number requested by the grid.
        /// </summary>
        public int Page { get; set; }
    }

    /// <summary>
    /// Grid
    /// </summary>
    public class GridModel
    {
        /// <summary>
        /// Only the rows of the requested page.
        /// </summary>
        public IEnumerable Data { get; set; }
        /// <summary>
        /// Row count across all pages, so the grid can draw its pager.
        /// </summary>
        public int Total { get; set; }
    }

    /// <summary>
    /// Agregates данные, получаемые от Grid
    /// </summary>
    public class GridAggregate
    {
        public string field { get; set; }
        public string aggregate { get; set; }
    }
}
