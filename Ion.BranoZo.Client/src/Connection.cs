/*
 * Holds a settable onvifCamera reference and has no behaviour of its own.
 */
using System.Net.NetworkInformation;

namespace Ion.BranoZo.Client
{
    public class Connection
    {
         public OnvifCamera onvifCamera { get; set; }
    }
}
