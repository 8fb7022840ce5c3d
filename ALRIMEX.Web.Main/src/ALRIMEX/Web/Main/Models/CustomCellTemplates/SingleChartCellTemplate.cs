/*
 * Emits the client object for a single-chart cell under code "singleChart". Total and field are
 * written as member references or as client templates, depending on the data's mode.
 */
using MiroLin.Tools;
using System;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class SingleChartCellTemplate<TModel> : BaseCustomCellTemplate<TModel>
        where TModel : class
    {
        public override string GetCode()
        {
            return "singleChart";
        }

        public override string GetLocalizedType()
        {
            return SR.ChartTemplate;
        }

        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null) throw new ArgumentNullException("datai");

            // Throws InvalidCastException for any other data type.
            var data = (SingleChartCellData<TModel>)datai;
            string total;
            string field;

            // In mode 0, selectors x => x.Limit and x => x.Used yield data.Limit and data.Used;
            // any other mode inserts the template strings unchanged.
            if (data._mode == 0)
            {
                total = $"data.{StaticReflection.GetMemberName(data._total)}";
                field = $"data.{StaticReflection.GetMemberName(data._field)}";
            }
            else
            {
                total = data._totalClientTemplate;
                field = data._fieldClientTemplate;
            }

            return @"{
                          ""type"": ""singleChart"",
                          ""condition"": " + GetCondition(data, false) + @",
                          ""dblClick"": " + GetDblClick(data, false) + @",
                          ""total"": " + total + @",
                          ""field"": " + field + @"
                      }";
        }
    }
}
