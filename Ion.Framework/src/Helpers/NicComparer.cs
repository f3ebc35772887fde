/*
 * Treats two network interfaces as equal when their physical addresses print the same string,
 * ignoring case, for use in hashed collections and LINQ set operations.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Ion.Framework.Helpers
{
    public class NicComparer : IEqualityComparer<NetworkInterface>
    {
        public int GetHashCode(NetworkInterface nic)
        {
            // Null hashes to 0, which matches Equals treating two nulls as equal.
            if (nic == null)
                return 0;
            return nic.GetPhysicalAddress().ToString().GetHashCode();
        }

        public bool Equals(NetworkInterface x1, NetworkInterface x2)
        {
            if (object.ReferenceEquals(x1, x2))
            {
                return true;
            }

            if (object.ReferenceEquals(x1, null) ||
                object.ReferenceEquals(x2, null))
            {
                return false;
            }

            return string.Compare(x1.GetPhysicalAddress().ToString(), x2.GetPhysicalAddress().ToString(), true) == 0;
        }
    }    
}
