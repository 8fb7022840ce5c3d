/*
 * A report parameter name and string value, qualified by a Subsuffix as report fields are.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Reporting
{
    public interface IReportParameter
    {
        string Subsuffix { get; set; }

        string Name { get; set; }

        string Value { get; set; }
    }
}
