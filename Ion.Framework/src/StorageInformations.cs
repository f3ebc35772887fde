/*
 * Holds a storage device's type, model number, serial number and FwVersion as plain fields.
 */
namespace Ion.Framework
{
    public class StorageInformations
    {
        public StorageType StorageType;
        public string ModelNumber;
        public string SerialNumber;
        public string FwVersion;
    }
}
