using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("014_SeldaNixMediaClientServer.Tests")]
