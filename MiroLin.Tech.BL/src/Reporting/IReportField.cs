/*
 * A report field identified by a string Id and a Subsuffix, with a Suppressed flag.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Reporting
{
    public interface IReportField
    {
        string Subsuffix { get; set; }

        string Id { get; set; }

        bool Suppressed { get; set; }
    }
}
