using System.Reflection;

[assembly: AssemblyCompany("VELRINIX Software Systems Ltd.")]

#if DEBUG
[assembly: AssemblyConfiguration("Debug")]
#else
[assembly: AssemblyConfiguration("Release")]
#endif
 
[assembly: AssemblyVersion("6.21.5.1")]
[assembly: AssemblyFileVersion("6.21.5.1")]
