/*
 * Emits the client object for a multi-chart cell under code "multipleChart". Each chart becomes a
 * total/value pair, and the pairs are wrapped in the shared condition and double-click parts.
 */
using MiroLin.Tools;
using System;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class MultiChartCellTemplate<T> : BaseCustomCellTemplate<T>
        where T : class
    {
        public override string GetCode()
        {
            return "multipleChart";
        }

        public override string GetLocalizedType()
        {
            return SR.MultiChartTemplate;
        }

        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null) throw new ArgumentNullException("datai");

            var data = (MultiChartCellData<T>)datai;
            var sb = PooledStringBuilder.Get().Append("[");


            foreach (var chart in data.Charts)
            {
                string total, field;

                // Mode 0 emits member references such as data.Total, while mode 1 inserts the
                // client template strings as given.
                if(chart.Mode == 0)
                {
                    total = $"data.{StaticReflection.GetMemberName(chart.Total)}";
                    field = $"data.{StaticReflection.GetMemberName(chart.Field)}";
                }
                else
                {
                    total = chart.TotalClientTemplate;
                    field = chart.FieldClientTemplate;
                }

                sb.Append("{ \"total\": ").Append(total).Append(", \"value\": ").Append(field).Append(" },");
            }
            
            // Strips the comma after the last chart; with no charts the array is [].
            sb = sb.TrimEnd(',');
            sb.Append("]");
            
            // No colorScheme property is written for this type.
            return @"{
                          ""type"": ""multipleChart"",
                          ""condition"": " + GetCondition(data, false) + @",
                          ""dblClick"": " + GetDblClick(data, false) + @",
                          ""charts"": " + sb.GetStringAndRelease() + @"
                      }";
        }
    }
}
