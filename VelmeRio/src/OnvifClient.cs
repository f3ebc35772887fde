/*
 * Declares a class with an empty constructor and no other members.
 */
using Ion.OnVif.Client;
using Ion.OnVif.Client.ONVIF;
using Ion.OnVif.Client.Properties;
using System.CodeDom;

namespace VelmeRio
{
    public class OnvifClient
    {
        public OnvifClient()
        {
            
        }
    }
}
