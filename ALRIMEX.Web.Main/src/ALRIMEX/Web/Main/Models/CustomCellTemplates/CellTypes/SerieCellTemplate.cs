/*
 * Defines the cell data and client template for a Kendo grid column that shows a formatted value
 * followed by a currency symbol looked up from the row's unit field.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes
{
    public class SerieCellData<T> : BaseCellData<T> where T : class
    {
        public SerieCellData(Expression<Func<T, object>> field, Expression<Func<T, object>> category,
            Expression<Func<T, object>> unit)
        {
            Field = field;
            Category = category;
            Unit = unit;
        }

        public Expression<Func<T, object>> Field { get; }
        public Expression<Func<T, object>> Category { get; }

        public Expression<Func<T, object>> Unit { get; }
    }

    public class SerieCellTemplate<T> : BaseCustomCellTemplate<T> where T : class
    {
        public override string GetCode() => "serie";

        public override string GetLocalizedType() => "Serie";

        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null)
            {
                throw new ArgumentNullException(nameof(datai));
            }

            // This is a direct cast, so data of any other type throws InvalidCastException.
            var data = (SerieCellData<T>) datai;

            var unitFieldName = data.Unit.GetMemberName();

            // Returns a Kendo template string in which value is formatted on the client and the
            // symbol comes from getCurrencySymbol, called with the dataItem member named by Unit.
            return
                "#= kendo.toString( value, '{0}')  + ' ' + braderex.moduleData['braderex.generalConfiguration'].instance.getCurrencySymbol(dataItem." +
                unitFieldName + ") #";
        }
    }
}
