using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("029_SeldaNixVideoShare.Tests")]
