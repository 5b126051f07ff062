using System.Reflection;

[assembly: AssemblyTitle("JalnotorTagClassLibrary")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
