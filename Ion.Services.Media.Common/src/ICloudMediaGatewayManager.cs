/*
 * Configures the cloud gateway from a string and exposes its data sources; the refresh and test
 * calls name a data source by string.
 */
using System.Collections.Generic;

namespace Ion.Services.Media.Common
{
    public interface ICloudMediaGatewayManager
    {
        bool Configure(string configuration);

        IEnumerable<ICloudDataSource> CloudDataSources { get; }
        ICloudMediaGateway MediaGateway { get; }

        void RefreshDataSourceDetails(string datasource);
        string TestDataSourceConnection(string datasource);
    }
}
