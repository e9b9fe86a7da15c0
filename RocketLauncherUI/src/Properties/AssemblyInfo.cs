using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General information about the assembly. The main window shows the file version in its title.
[assembly: AssemblyTitle("RocketLauncherUI")]
[assembly: AssemblyDescription("RocketLauncher configuration program")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("RocketLauncherUI")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]

// The tests read the built-in default ini files (Properties.Resources is internal).
[assembly: InternalsVisibleTo("RocketLauncher.Tests")]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
