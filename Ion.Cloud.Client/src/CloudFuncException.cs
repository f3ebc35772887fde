/*
 * Thrown from inside a registered cloud func to return a chosen status and message instead of a
 * generic failure. CloudClient's registration wrapper catches it and turns it into a
 * CloudFuncResult.
 */
using System;
using System.Runtime.Serialization;

namespace Ion.Cloud.Client
{
    [Serializable]
    internal class CloudFuncException : Exception
    {
        public CloudFuncException()
        {
        }

        public CloudFuncException(string message) : base(message)
        {
        }

        public CloudFuncException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public CloudFuncException(int status, string message) : base(message)
        {
            Status = status;
        }

        protected CloudFuncException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Defaults to 500, so every constructor except the status one reports 500.
        /// </summary>
        private int status = 500;

        public int Status
        {
            get { return status;}
            private set { status = value; }
        }
    }
}
