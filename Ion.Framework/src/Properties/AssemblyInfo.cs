using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ion.Framework.Tests")]
