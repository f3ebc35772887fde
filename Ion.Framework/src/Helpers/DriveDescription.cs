/*
 * Holds one drive's reported properties and derives from them whether recording is supported;
 * ToString prints every property, including that derived flag.
 */
using System;
using System.IO;

namespace Ion.Framework.Helpers
{
    public class DriveDescription
    {
        public string Path { get; set; } = string.Empty;
        public string VolumeLabel { get; set; } = string.Empty;
        public DriveType Type { get; set; }
        public long TotalSize { get; set; }
        public bool IsInternal { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsFull { get; set; }
        public bool RecordingSupported
        {
            get
            {
                bool isSupported = true;
                // Recording needs all four conditions: a fixed drive, writable, not internal, and
                // at least 1932735283 bytes in total; a removable drive, or one a single byte
                // smaller, yields false. IsFull plays no part here.
                isSupported = Type == DriveType.Fixed && !IsReadOnly && 
                    !IsInternal && TotalSize >= 1932735283L;
                return isSupported;
            }
        }

        public override string ToString()
        {
            return $"Path: {Path} / VolumeLabel: {VolumeLabel} / Type: {Type} / TotalSize: {TotalSize} / IsInternal: {IsInternal} / IsReadOnly: {IsReadOnly} / IsFull: {IsFull} / RecordingSupported: {RecordingSupported}";
        }
    }
}
