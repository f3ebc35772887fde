using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ion.Common.Tests")]
