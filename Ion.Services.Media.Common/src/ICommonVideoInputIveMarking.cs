using Ion.Framework;

namespace Ion.Services.Media.Common
{
    /// <summary>
    /// This interface must be implemented by any datasource providers who have
    /// support for IVE functionality.
    /// </summary>
    public interface ICommonVideoInputIveMarking : IDataObject, IApiComponent
    {
        /// <summary>
        /// This takes a list of property names rather than values.
        /// </summary>
        void SetConfigToDestination(PropertyNameList propNameList);
    }
}
