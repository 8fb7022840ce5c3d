/*
 * Base model for one page of grid data: the constructor fixes the rows, the total record count,
 * the page size and the page number, while subclasses name the view and the grid id.
 */
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.SimpleGrid {
    using System;

    using MiroLin.Tech.BL.EntityProjectionSettings;

    public abstract class BaseSimpleGridModel : BaseGridModel {
        public abstract string ViewName {
            get;
        }

        public abstract string GetGridId();

        public int PageSize {
            get; set;
        }

        /// <summary>
        /// As a get-only override the page number can only be set by the constructor, while
        /// PageSize stays writable.
        /// </summary>
        public override int PageNumber { get; }
        public Object[] Data {
            get; }
        public virtual bool IsVisible {
            get; set;
        } = true;

        protected BaseSimpleGridModel(string entityPathSuffix, object[] data, int total, int pageSize, int pageNumber)
            : base(entityPathSuffix) {
            this.Data = data;
            this.TotalRecordsCount = total;
            this.PageSize = pageSize;
            this.PageNumber = pageNumber;
        }

        public virtual string ErrorMessage {
            get; set;
        }
    }
}
