/*
 * Gives the Azure IoT device client a stepped backoff, with fixed delays for the first four
 * retries, and stops retrying after five.
 */
using System;
using Microsoft.Azure.Devices.Client;

namespace Ion.Cloud.Client
{
    class AzureRetryPolicy : IRetryPolicy
    {
        /// <summary>
        /// Keeps the last chosen delay between calls, so counts of 4 or more reuse it, for example
        /// 2000 ms after count 3.
        /// </summary>
        private int m_RetryInterval = 0;

        public bool ShouldRetry(int currentRetryCount, Exception lastException, out TimeSpan retryInterval)
        {
            if (currentRetryCount == 0)
            {
                m_RetryInterval = 100;
            }
            else if (currentRetryCount == 1)
            {
                m_RetryInterval = 250;
            }
            else if (currentRetryCount == 2)
            {
                m_RetryInterval = 500;
            }
            else if (currentRetryCount == 3)
            {
                m_RetryInterval = 2000;
            }

            retryInterval = TimeSpan.FromMilliseconds(m_RetryInterval);
            // Counts 0 through 4 retry, and count 5 returns false.
            return currentRetryCount < 5;
        }
    }
}
