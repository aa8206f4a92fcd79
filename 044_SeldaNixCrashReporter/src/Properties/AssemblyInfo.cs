using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("044_SeldaNixCrashReporter.Tests")]
