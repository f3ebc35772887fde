using System.Runtime.CompilerServices;

// The tests reach the IoT hub client, which is internal, directly.
[assembly: InternalsVisibleTo("Ion.Cloud.Client.Tests")]
