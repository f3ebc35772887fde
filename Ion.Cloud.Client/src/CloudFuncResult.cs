/*
 * Status code and optional value returned by a cloud func. The public constructors set only a
 * status; the internal ones used by CloudClient's wrappers also attach a result.
 */
namespace Ion.Cloud.Client
{
    public class CloudFuncResult
    {
        public CloudFuncResult()
            : this(SUCCESS, null)
        { }
        
        internal CloudFuncResult(object result)
            : this(SUCCESS, result)
        { }
        
        public CloudFuncResult(int status)
            : this(status, null)
        { }
        
        internal CloudFuncResult(int status, object result)
        {
            this.Result = result;
            this.Status = status;
        }

        public int Status{get; private set;}
        
        public object Result{get; private set;}
        /// <summary>
        /// Status for the parameterless and result-only constructors.
        /// </summary>
        private const int SUCCESS = 200;
    }
}
