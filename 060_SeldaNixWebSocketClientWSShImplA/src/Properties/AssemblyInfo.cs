using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("060_SeldaNixWebSocketClientWSShImplA.Tests")]
