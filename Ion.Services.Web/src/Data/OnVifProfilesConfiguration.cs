/*
 * Loads the ONVIF profiles configuration and fills two entries when they are absent. BoardId gets
 * 0, and VideoAnalyticsToken gets the UniqueId of the first engine of type NascentAnalyticPlugin
 * that the AnalyticManagerService exposes. Each write runs in its own TransactionScope after the
 * configuration enlists in it, and a failed enlist throws. Everything sits in one try with an
 * empty catch, so an exception skips the remaining steps and the object is still constructed.
 */
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Analytics.Common;
using System.Transactions;

namespace Ion.Services.Web.Data
{
    [XmlDataProvider("OnVifProfilesConfiguration.xml", "configuration.xsd")]
    public sealed class OnVifProfilesConfiguration : Configuration
    {
        public OnVifProfilesConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            try
            {
                // Only a null entry is filled; a stored BoardId of any value, including 0, is left
                // as it is.
                if (base["BoardId"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // Enlist(true) must succeed before the indexer writes; otherwise the
                        // exception lands in the empty catch and the token step below never runs.
                        if (!base.Enlist(true))
                        {
                            throw new Exception(Referenced.CannotEnlistTransaction);
                        }
                        base["BoardId"] = 0;
                        // Without Complete, disposing the scope aborts its transaction.
                        transactionScope.Complete();
                    }
                }
                // The "as" cast gives null when the service is missing or is not an
                // IAnalyticManager, and the token step is then skipped.
                IAnalyticManager analyticManager = ServiceManager.GetInstance().GetService("AnalyticManagerService") as IAnalyticManager;
                if (analyticManager != null)
                {
                    IAnalyticEngine nascentAnalyticEngine = null;
                    // Only the first matching engine is used, because the loop breaks on the first
                    // hit.
                    foreach (IAnalyticEngine analyticEngine in analyticManager.AnalyticEngines)
                    {
                        if (analyticEngine.AnalyticEngineType == AnalyticEngineType.NascentAnalyticPlugin)
                        {
                            nascentAnalyticEngine = analyticEngine;
                            break;
                        }
                    }

                    // Convert.ToString turns a null entry into an empty string, so both a missing
                    // token and an empty token count as unset. A token that is already set is
                    // never overwritten.
                    if (nascentAnalyticEngine != null && string.IsNullOrEmpty(Convert.ToString(base["VideoAnalyticsToken"])))
                    {
                        using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            if (!base.Enlist(true))
                            {
                                throw new Exception(Referenced.CannotEnlistTransaction);
                            }
                            base["VideoAnalyticsToken"] = nascentAnalyticEngine.UniqueId;
                            transactionScope.Complete();
                        }
                    }
                }

            }
            catch { }
        }
    }
}
