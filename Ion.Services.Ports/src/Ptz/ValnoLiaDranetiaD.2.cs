using Ion.Data;
using Ion.Data.Mapping;
using Ion.Framework;
namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Adds no members, so every DranetiaD behaviour applies unchanged here.
    /// </summary>
    public class ValnoLiaDranetiaD : DranetiaD
    {
    }
}
