using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("057_SeldaNix.Tests")]
// The detector finds the app's storage under LocalAppData\<company>\<product>\<file version>.
[assembly: AssemblyCompany("SeldaNix")]
[assembly: AssemblyProduct("SeldaNix")]
