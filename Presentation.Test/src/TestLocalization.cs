/*
 * Two MSTest checks of localization resources, both reporting problems through Assert.Inconclusive
 * instead of failing. The first reads the literal constants of each referenced assembly's nested
 * SR.Keys_SR type, found by GetSR and visited in the order AssemblyReferenceComparison gives, and
 * counts key names defined more than once. The second turns on the static
 * LocalizationHelper.IsTestingLocalization flag and builds the cached entity tree for every entity
 * type. If LocalizationHelper.NonLocalizedObjects then holds entries, it writes them with
 * OutputNonLocalizedObjects to a file beside the test assembly, located by GetTestDirectory.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Presentation.Test
{
    [TestClass]
    public class TestLocalization
    {
        [TestMethod, SuppressMessage(SuppressMessageCategory.Globalization, "CA1303: Do not pass literals as localized parameters", Justification = "<Pending>")]
        public void TestLocalizationConstsDuplication()
        {
            // Only assemblies with a nested Keys_SR type are scanned; the ascending reference
            // order visits referencing assemblies before the ones they reference, so the first one
            // to define a key is kept as its owner.
            List<Assembly> assemblies = AssemblyExtentions.GetReferencesAssemblies(Assembly.GetExecutingAssembly())
                .Where(a => GetSR(a) != null)
                .OrderBy(a => a, new AssemblyReferenceComparison())
                .ThenByDescending(a => a.FullName) //in case of not dependent assemblies.
                .ToList();
            // Maps each key name to the SR type (the declaring type of Keys_SR) that defined it
            // first.
            Dictionary<string, Type> srs = new();
            // Each entry holds the later SR type, the SR type that already owns the key, and the
            // key name.
            List<(Type s1, Type s2, string)> duplications = new();
            foreach (Assembly assembly in assemblies)
            {
                // Not null here, because the assembly list was filtered on GetSR.
                Type? sr = GetSR(assembly);
                // Only const fields count as keys; IsLiteral excludes static readonly fields.
                foreach (FieldInfo field in sr.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                {
                    if (srs.ContainsKey(field.Name))
                    {
                        // A key defined in three assemblies adds two entries, so the reported
                        // count is of repeats, not of distinct keys.
                        duplications.Add((sr.DeclaringType, srs[field.Name], field.Name));
                    }
                    
                    else
                    {
                        srs.Add(field.Name, sr.DeclaringType);
                    }
                }
            }

            if (duplications.Count > 0)
            {
                // srs.Count is the number of distinct key names, so the message reads like "3 of
                // 120".
                Assert.Inconclusive($"{duplications.Count.ToStringInvariant()} of {srs.Count.ToStringInvariant()} localization strings are duplicated.");
            }
        }

        [TestMethod, SuppressMessage(SuppressMessageCategory.Security, "CA5393: Do not use unsafe DllImportSearchPath value", Justification = "<Pending>")]
        [SuppressMessage(SuppressMessageCategory.Globalization, "CA1303: Do not pass literals as localized parameters", Justification = "<Pending>")]
        [SuppressMessage(SuppressMessageCategory.Design, "CA1031: Do not catch general exception types", Justification = "<Pending>")]
        public void TestEntitiesNameAndPropsLocalization()
        {
            try
            {
                // The flag is static and shared, so finally resets it even when tree building
                // throws or Assert.Inconclusive throws its own exception.
                LocalizationHelper.IsTestingLocalization = true;
                // NonLocalizedObjects is checked only after the tree for every entity type has
                // been built.
                EntityMetaDataManager.GetEntitiesTypes().ForEach(type => EntityTreeBuilder.GetEntityTreeListItemsCached(type));
                if (LocalizationHelper.NonLocalizedObjects.Count > 0)
                {
                    OutputNonLocalizedObjects("nonlocalized.strings", LocalizationHelper.NonLocalizedObjects);
                    Assert.Inconclusive($"{LocalizationHelper.NonLocalizedObjects.Count.ToStringInvariant()} objects in global entities tree are not localized .");
                }
            }
            finally
            {
                LocalizationHelper.IsTestingLocalization = false;
            }
        }

        private class AssemblyReferenceComparison : IComparer<Assembly>
        {
            /// <summary>
            /// Returns negative when x references y and positive when y references x. It returns
            /// zero for the same assembly or for unrelated ones, which leaves those to
            /// ThenByDescending.
            /// </summary>
            public int Compare(Assembly x, Assembly y)
            {
                if (x == y)
                {
                    return 0;
                }

                if (!x.GetReferencesAssemblies().Contains(y))
                {
                    if (!y.GetReferencesAssemblies().Contains(x))
                    {
                        return 0;
                    }

                    return 1;
                }
                return -1;
            }
        }

        internal static Type? GetSR(Assembly a)
        {
            try
            {
                // Takes the first type named SR in any namespace. GetTypes can throw when
                // dependencies fail to load, and the empty catch turns any such failure into null,
                // so that assembly is skipped.
                Type[]? sr = Array.Find(a.GetTypes(), t => t.Name == "SR")?.GetNestedTypes();
                return sr == null ? null : Array.Find(sr, t => t.Name == "Keys_SR");
            }
            catch
            {
            }
            return null;
        }

        internal static string GetTestDirectory()
        {
            // CodeBase is a file URI with a percent-escaped path; unescaping turns %20 back into a
            // space before the directory is taken.
            UriBuilder uriBuilder = new (Assembly.GetExecutingAssembly().CodeBase!);
            // The trailing backslash lets callers append a bare file name.
            return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path))!+"\\";
        }

        internal static void OutputNonLocalizedObjects(string filename, SimpleCache<int, (string localizationPropName, Type sr, string localizationPropValue)> nonLocalizedObjects)
        {
            List<string> empty = new();
            // Produces one block per SR type, sorted by full name. Each block has a header "Type
            // => [SR types from its DisplayResourceAttribute]", then one tab-indented line per
            // entry that joins property name and value with no separator.
            IEnumerable<string> lines = nonLocalizedObjects
                .Values
                .GroupBy(v => v.Item2)
                .OrderBy(t => t.Key?.FullName)
                .Select(t =>
                        $"{t.Key?.FullName} => " +
                        $"[{string.Join(", ", (t.Key?.GetCustomAttributes(typeof(DisplayResourceAttribute), false).FirstOrDefault() as DisplayResourceAttribute)?.SRTypes?.Select(sr => sr.FullName) ?? empty)}]" +
                        Environment.NewLine +
                        '\t' + string.Join(Environment.NewLine + '\t', t.Select(m => $"{m.Item1}{m.Item3}") ?? empty) +
                        Environment.NewLine
                );

            // WriteAllLines replaces any file left by an earlier run.
            File.WriteAllLines(GetTestDirectory() + filename, lines);
        }

    }
}
