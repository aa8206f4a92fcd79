using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SeldaNix.MediaClient.Tests")]
