using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ion.Services.Media.Common.Tests")]
