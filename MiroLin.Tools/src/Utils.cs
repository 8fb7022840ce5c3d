/*
 * Assorted helpers: random 32-bit and decimal values, assembly-name filters, whole-file reading,
 * and a private disposable scope. The scope points the AppDomain at another configuration file
 * and, on Dispose, restores the previous one. It forces ConfigurationManager to reload both times
 * by resetting private static fields through reflection.
 */
namespace MiroLin.Tools
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public static class Utils
    {
        public static int NextInt32(this Random rng)
        {
            // Random.Next excludes its upper bound, so one call can't give all 32 bits. This takes
            // 4 random bits for the top (0..15 shifted left 28) and ORs in 28 low bits, covering
            // the whole int range. A top value of 15 sets the sign bit, so the result can be
            // negative.
            int firstBits = rng.Next(0, 1 << 4) << 28;
            int lastBits = rng.Next(0, 1 << 28);
            return firstBits | lastBits;
        }
        public static decimal NextDecimal(this Random rng)
        {
            // The int is the low 32 bits of the decimal, read as unsigned, with scale 4. A raw
            // value of 12345 gives 1.2345, and results fall between 0 and 429496.7295.
            return new decimal(rng.NextInt32(), 0, 0, false, 4);
        }

        public static Predicate<AssemblyName> CreateFilterBasedOnPredicate(string nameParts, Predicate<AssemblyName> filter)//! part of name //filter by assemply: name name name customValidation()
        {
            if (nameParts == null) throw new ArgumentNullException(nameof(nameParts));

            var nameFlt = nameParts.Split(',');
            // An entry matches when it is non-empty and occurs in the assembly's simple name, or
            // when it is "*". The match is case-sensitive and entries are not trimmed, so "A, B"
            // looks for " B". The result is true only if some entry matches and filter also
            // returns true.
            return f => !string.IsNullOrEmpty(Array.Find(nameFlt, (x) => (x.Length > 0 && f.Name.Contains(x)) || x == "*")) && filter(f);
        }
        public static bool IsAssemblyOfModule(AssemblyName assemblyName, string moduleName)
        {
            // Only assemblies already loaded into the current AppDomain are searched, matched by
            // exact ordinal simple name. An unloaded assembly, or one without an AssemblyTitle,
            // gives false.
            var asm = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => string.CompareOrdinal(a.GetName().Name, assemblyName.Name) == 0);
            if (asm == null)
                return false;
            return asm.GetCustomAttribute<AssemblyTitleAttribute>()?.Title.Contains(moduleName) == true;
        }
        /// <summary>
        /// ReadFromFile
        /// </summary>
        public static void ReadFromFile(string fileName, out byte[] fileContent, out long fileSize)
        {
            using (var inputStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (var tmp = new BinaryReader(inputStream))
                {
                    // fileSize comes from the file system's metadata, and fileContent holds the
                    // bytes ReadBytes returned for that count.
                    fileSize = new FileInfo(fileName).Length;
                    fileContent = tmp.ReadBytes((int)fileSize);
                }
            }
        }

        /// <summary>
        /// Visual way to change the config file
        /// <example>
        /// using (var myconfig = Utils.AppConfig.Change("c:\\my.config")){}
        /// </example>
        /// </summary>
        private abstract class AppConfig : IDisposable
        {
            public abstract void Dispose();

            /// <summary>
            /// Change the actual config file
            /// </summary>
            /// <param name="path"></param>
            /// <returns></returns>
            public static AppConfig Change(string path)
            {
                // The returned object switches the configuration file at once; disposing it
                // switches back.
                return new ChangeAppConfig(path);
            }
            /// <summary>
            /// Change app config to specified one
            /// </summary>
            private class ChangeAppConfig : AppConfig
            {
                private bool _disposedValue; // To detect redundant calls
                /// <summary>
                /// Location of backup of config
                /// </summary>
                private readonly string _oldConfig = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE").ToString();

                public ChangeAppConfig(string path)
                {
                    // Field initializers run before this body, so _oldConfig already holds the
                    // previous path when it is replaced here.
                    AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", path);
                    // ConfigurationManager caches the loaded configuration, so without a reset the
                    // new path would not be read.
                    ResetConfigMechanism();
                }

                public override void Dispose()
                {
                    // The flag makes repeated Dispose calls do nothing after the first restore.
                    if (!_disposedValue)
                    {
                        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", _oldConfig);
                        ResetConfigMechanism();
                        _disposedValue = true;
                    }
                    GC.SuppressFinalize(this);
                }

                private static void ResetConfigMechanism()
                {
                    // Resets three private static fields: the manager's init state, its config
                    // system, and the cached ClientConfigPaths instance. The next
                    // ConfigurationManager access then rebuilds everything from APP_CONFIG_FILE.
                    // First throws InvalidOperationException if the ClientConfigPaths type is
                    // absent.
                    TypeReflection.GetFieldOrRaise(typeof(ConfigurationManager), "s_initState"
                        , BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
                    TypeReflection.GetFieldOrRaise(typeof(ConfigurationManager), "s_configSystem"
                        , BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                    TypeReflection.GetFieldOrRaise(typeof(ConfigurationManager).Assembly.GetTypes().First(x => x.FullName == "System.Configuration.ClientConfigPaths")
                        , "s_current", BindingFlags.NonPublic | BindingFlags.Static).
                            SetValue(null, null);
                }
            }
        }
    }
}
