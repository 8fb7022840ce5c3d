using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tech.BL.Licenses
{
    public interface ILicense
    {
        IEnumerable<string> AllowedModules { get; }
        bool IsFeatureEnabled(string feature);
    }

    /// <summary>
    /// The product licence. A licence is valid only when it verifies against the publisher's public key, which
    /// these sources do not hold, so no licence verifies and no feature or module is enabled.
    /// </summary>
    public class SXALicense : ILicense
    {
        /// <summary>Area name to module code (the codes the module categories declare; "homem" is home).</summary>
        public static readonly IDictionary<string, string> Area2ModuleMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Cash", "cashm" }, { "Common", "commonm" }, { "DI", "dim" }
        };
        /// <summary>Module code to licence module key.</summary>
        public static readonly IDictionary<string, string> Module2LicenseModuleMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<string> AllowedModules => Enumerable.Empty<string>();

        public bool IsFeatureEnabled(string feature) => false;
    }
}
