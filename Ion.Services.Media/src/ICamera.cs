/*
 * Camera contract giving host and credentials as read-only strings and naming, as System.Type
 * values, the input, source and PTZ types that go with it.
 */
using System;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media
{
    public interface ICamera
    {
        string SourceHost
        {
            get;
        }

        string Username
        {
            get;
        }

        string Password
        {
            get;
        }

        Type GetVideoInputType();
        Type GetVideoSourceType();
        Type GetPtzType();
    }
}
