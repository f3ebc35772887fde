/*
 * Declares a delegate mapping one untyped parameter to a CloudFuncResult.
 */
namespace Ion.Cloud.Client
{
    internal delegate CloudFuncResult CloudFunc(object param);
}
