using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("057_SeldaNix.Tests")]
