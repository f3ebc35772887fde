/*
 * Carries the error category, HTTP status, network error code and Azure code and details that the
 * uploader's native-error mapping reads from UploadErrorInfo, with a readable message passed to
 * the base exception.
 */
using System;
using Ion.Services.Cloud;

namespace Ion.Services.Cloud {
    public class AzureUploadException : Exception {
        public ErrorCategory Category { get; }
        public int HttpStatusCode { get; }
        public int NetworkErrorCode { get; }
        /// <summary>
        /// Null when the native error info held no Azure code pointer; the same applies to
        /// AzureDetails.
        /// </summary>
        public string AzureCode { get; }
        public string AzureDetails { get; }

        public AzureUploadException(ErrorCategory category, string message, int httpStatus, int networkError, string azureCode, string azureDetails)
            : base(message) {
            Category = category;
            HttpStatusCode = httpStatus;
            NetworkErrorCode = networkError;
            AzureCode = azureCode;
            AzureDetails = azureDetails;
        }
    }
}
