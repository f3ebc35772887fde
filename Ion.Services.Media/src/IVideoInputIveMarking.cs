/*
 * Combines the common IVE marking contract with the data-object and API-component roles. It adds a
 * Base object, two read-only strings and export.
 */
using System.IO;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IVideoInputIveMarking : ICommonVideoInputIveMarking, IDataObject, IApiComponent
    {
        IVideoInputIveMarkingBase Base
        {
            get;
        }

        string LensRPL
        {
            get;
        }

        string DefaultOrientation
        {
            get;
        }

        void Export(StreamWriter writer, bool memory);
    }
}
