using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("AxConsoleModuleWeb")]
[assembly: AssemblyDescription("Description for AxConsoleModuleWeb")]

[assembly: AssemblyCompany("SELRETOR Logiciels")]

[assembly: AssemblyProduct("AxConsoleModuleWeb")]
[assembly: AssemblyCopyright("Copyright © SELRETOR Logiciels 2008-2016")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
