/*
 * Describes one custom column: its code, localized header, template builder and cell data. Grids
 * and models hold the untyped base, and the generic subclass casts dependencies and data back to
 * the model and DTO types. BindColumn wires a Kendo column to an empty server template and a
 * client placeholder div whose data-config holds the column code.
 */
using MiroLin.Tools;
using Kendo.Mvc.UI.Fluent;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class CustomCell
    {
        public CustomCell()
        {
            Id = Guid.NewGuid();
        }


        public Guid Id { get; set; }

        public string Code { get; set; }

        public Func<string> LocalizedName { get; set; }

        public string Type { get; set; }

        public IEnumerable<object> DependenciesUntyped { get; set; }
        
        public bool IsHiden { get; set; }
        
        public BaseCellData DataUntyped { get; protected set; }

        public ICustomCellTemplate Builder { get; set; }


        // разные гриды требуют разные типы элементов для доступа к колонкам grid.Columns или grid.HeaderColumns
        public virtual void BindColumn(object factory, CustomCell cell, bool percentageDisplaying = false)
        {
            // The cast throws InvalidCastException if factory is not a column factory over object.
            if (factory == null) throw new ArgumentNullException("factory");

            ((GridColumnFactory<object>)factory)
                .Template(o => { })
                .ClientTemplate($@"<div class=""custom-cell"" data-config='{Code}'></div>")
                .HeaderTemplate(o => $@"<span title=""{cell.LocalizedName()}"">{cell.LocalizedName()}</span>");
        }

        public string GetFullLocalizedName()
        {
            // Adds " - " and the type only when Type is set. For example, name "Amount" with type
            // "Chart" gives "Amount - Chart", and with no type just "Amount".
            return LocalizedName.Invoke() + ((Type.IsNullOrEmpty()) ? "" : " - ") + Type;
        }
    }


    public class CustomCell<TModel, TDto> : CustomCell
        where TModel : class
    {
        public IEnumerable<Expression<Func<TDto, object>>> Dependencies
        {
            get
            {
                // Casts lazily during enumeration, so a wrong element type fails only when
                // iterated. A null DependenciesUntyped also throws only then.
                foreach (var item in DependenciesUntyped)
                {
                    yield return (Expression<Func<TDto, object>>)item;
                }
            }

            set
            {
                DependenciesUntyped = value;
            }
        }

        public BaseCellData<TModel> Data
        {
            // The cast throws if DataUntyped holds data for another model type.
            get { return (BaseCellData<TModel>)DataUntyped; }
            set { DataUntyped = value; }
        }
    }
}
