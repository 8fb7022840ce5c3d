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
            { "Cash", "cashm" }, { "Common", "commonm" }, { "DI", "dim" }, { "Recon", "reconm" }, { "AccAuth", "brmm" },
            { "Administration", "administrationm" }, { "Batigest", "batigest" }
        };
        /// <summary>Module code to licence module key: the feature its area registers behind.</summary>
        public static readonly IDictionary<string, string> Module2LicenseModuleMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "reconm", "Reconciliation" }, { "brmm", "AccAuthorization" }, { "dim", "DI" }
        };

        /// <summary>The modules' codes (as the areas map them) that need no licence module or whose licence module is enabled.</summary>
        public IEnumerable<string> AllowedModules => Area2ModuleMap.Values.Where(m => !Module2LicenseModuleMap.TryGetValue(m, out var key) || IsFeatureEnabled(key));

        public bool IsFeatureEnabled(string feature) => false;

        /// <summary>Whether the class is (or is a view model of) an entity of a licence module this licence does not enable (as the grids' columns, its extender tabs stay off the cards).</summary>
        public bool IsDisabledEntity(Type type) => MiroLin.Tools.ClassesByIdRegistry.LicenseModuleInfo.Any(m => m.Value.Entities.Values.Any(e => e.IsAssignableFrom(type))
            && !Module2LicenseModuleMap.Values.Any(k => string.Equals(k, m.Key, StringComparison.OrdinalIgnoreCase) && IsFeatureEnabled(k)));
    }
}
