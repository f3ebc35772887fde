using System;
using System.IO;

namespace Ion.Framework.Core
{
    /// <summary>
    /// A storage profile presents the storage volume characteristics
    /// and capabilities in a standard manner.
    /// </summary>
    public class StorageProfileInfo
    {
        /// <summary>
        /// # of fields in the profile string
        /// </summary>
        public const int PROFILE_FIELD_COUNT = 11;

        /// <summary>
        /// The path (usually a drive letter) of this storage device
        /// </summary>
        public string DrivePath { get; set; }
        /// <summary>
        /// User-defined volume name of this device
        /// </summary>
        public string VolumeName { get; set; }
        /// <summary>
        /// Type of the drive
        /// </summary>
        public DriveType DriveType { get; set; }
        /// <summary>
        /// # of bytes in this drive
        /// </summary>
        public long TotalSize { get; set; }
        /// <summary>
        /// # of free bytes left on this drive
        /// </summary>
        public long FreeSize { get; set; }
        /// <summary>
        /// Whether or not this drive can be used for recording
        /// </summary>
        public bool RecordingSupported { get; set; }
        /// <summary>
        /// Threshold percentage at which recording to this storage volume is discontinued
        /// </summary>
        public int Threshold { get; set; }
        /// <summary>
        /// Amount of space occupied by the archive folder in bytes
        /// </summary>
        public long ArchiveSize { get; set; }
        /// <summary>
        /// Type of the recorder we are associating with this profile
        /// </summary>
        public RecorderType RecorderType { get; set; }
        /// <summary>
        /// True to activate the recorder that normally uses this profile
        /// </summary>
        public bool RecorderTypeEnable { get; set; }
        /// <summary>
        /// True if this profile is the active recording destination
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// True if this profile has reached recording capacity
        /// </summary>
        public bool IsFull { get; set; }
        
        /// <summary>
        /// Produces eleven fields joined by semicolons and ended by a pipe, so several profiles can
        /// be concatenated and split apart again. Drives that cannot record are still listed, with
        /// their recording fields forced to false or 0. Unknown and RAM drives yield an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            string profile = string.Empty;
            if (this.RecordingSupported)
            {
                string[] field = new string[PROFILE_FIELD_COUNT];
                field[0] = DrivePath;
                field[1] = VolumeName;
                field[2] = DriveType.ToString();
                field[3] = TotalSize.ToString();
                field[4] = FreeSize.ToString();
                field[5] = RecordingSupported.ToString();
                field[6] = Threshold.ToString();
                field[7] = ArchiveSize.ToString();
                // The recorder type and its enable flag share one field as "Type:true" or
                // "Type:false". This keeps the field count at eleven, so FromString must split
                // this field on the colon.
                field[8] = RecorderType.ToString() + ":" + (RecorderTypeEnable ? "true" : "false");
                field[9] = IsActive.ToString();
                field[10] = IsFull.ToString();
                // FromString trims the trailing pipe before it splits on both separators. Eleven
                // fields therefore come back as eleven pieces.
                profile = string.Join(";", field) + "|";
            }
            else if (this.DriveType != DriveType.Unknown && this.DriveType != DriveType.Ram)
            {
                string[] field = new string[PROFILE_FIELD_COUNT];
                field[0] = DrivePath;
                field[1] = VolumeName;
                field[2] = DriveType.ToString();
                field[3] = TotalSize.ToString();
                field[4] = FreeSize.ToString();
                // Recording fields are written as fixed values so a profile that cannot record
                // never looks active, full or enabled.
                field[5] = false.ToString();
                field[6] = 0.ToString();
                field[7] = 0.ToString();
                field[8] = RecorderType.ToString() + ":false";
                field[9] = false.ToString();
                field[10] = false.ToString();
                profile = string.Join(";", field) + "|";
            }
            return profile;
        }

        /// <summary>
        /// Parses one profile written by ToString. Any malformed, out-of-range or unparsable input
        /// surfaces as an ArgumentException, with the cause as the inner exception.
        /// </summary>
        public static StorageProfileInfo FromString(string profileString)
        {
            // Splitting on both ';' and '|' would make a trailing pipe add an empty element, so
            // the pipe is trimmed first. A string as ToString writes it, or without the pipe,
            // yields eleven elements.
            string[] fields = profileString.TrimEnd('|').Split(new char[] { ';', '|' });
            if (fields.Length != PROFILE_FIELD_COUNT)
            {
                throw new ArgumentException("Invalid storage profile string format.");
            }

            // Field 8 must be exactly "RecorderType:bool". A missing or extra colon is rejected
            // before any parsing.
            string[] recorderData = fields[8].Split(new char[] { ':' });
            if (recorderData.Length != 2)
            {
                throw new ArgumentException("Invalid storage profile string format.");
            }

            try
            {
                StorageProfileInfo storageProfile = new StorageProfileInfo
                {
                    DrivePath = fields[0],
                    VolumeName = fields[1],
                    DriveType = (DriveType)Enum.Parse(typeof(DriveType), fields[2]),
                    TotalSize = long.Parse(fields[3]),
                    FreeSize = long.Parse(fields[4]),
                    RecordingSupported = bool.Parse(fields[5]),
                    Threshold = int.Parse(fields[6]),
                    ArchiveSize = long.Parse(fields[7]),
                    RecorderType = (RecorderType)Enum.Parse(typeof(RecorderType), recorderData[0]),
                    RecorderTypeEnable = bool.Parse(recorderData[1]),
                    IsActive = bool.Parse(fields[9]),
                    IsFull = bool.Parse(fields[10])
                };

                // Range checks run inside the try, so their own ArgumentException is wrapped again
                // by the catch below.
                if (storageProfile.TotalSize < 0 || storageProfile.FreeSize < 0 || storageProfile.ArchiveSize < 0)
                {
                    throw new ArgumentException("Storage sizes (bytes) cannot be negative.");
                }
                // Threshold is a percentage, so 0 and 100 are both accepted.
                if (0 > storageProfile.Threshold || storageProfile.Threshold > 100)
                {
                    throw new ArgumentException("Threshold (percent)must be between 0 and 100.");
                }

                return storageProfile;
            }
            catch (Exception e)
            {
                throw new ArgumentException("Invalid storage profile string.", e);
            }
        }
    }
}
