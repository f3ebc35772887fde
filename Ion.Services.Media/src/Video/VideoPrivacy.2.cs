/*
 * Holds the privacy-zone settings of one video input as sixteen text slots, Zone1 through Zone16,
 * kept in the inherited DataObject value store under keys of the same names. Identity comes partly
 * from the wrapped base object, which supplies the video input id, and partly from the inherited
 * store, which supplies the internal id and friendly name. ToString and SetConfigToDestination
 * both walk the slots in order, skip empty ones, and build a flat list of zero-based index and
 * zone text pairs. ToString joins that list into comma-separated text, and SetConfigToDestination
 * hands it to the destination config under the name "zone". ValidatePosition checks a text against
 * a fixed set of position names and throws a RuleException on anything else.
 */
using System;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Service.Exceptions;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// All state lives in the inherited store, apart from the base reference captured at
    /// construction.
    /// </summary>
    public class VideoPrivacy : DataObject, IVideoPrivacy
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoPrivacy(VideoPrivacyBase videoPrivacyBase)
        {
            // Base is get-only, so this assignment is the only place it is set, and the reference
            // stays the same for the object's lifetime.
            Base = videoPrivacyBase;
        }

        /// <summary>
        /// Exposed as the interface type, although the constructor takes the concrete
        /// VideoPrivacyBase. VideoInputUniqueId reads through it, so it must be non-null before
        /// that getter is used.
        /// </summary>
        public IVideoPrivacyBase Base
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public int VideoInputUniqueId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Delegates to the wrapped base and caches nothing, so a change in the base shows
                // up on the next read.
                return Base.VideoInputUniqueId;
            }
        }

        public int InternalId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Id is nullable, and an object with no assigned id reports 0 rather than
                // throwing. A 0 here therefore cannot be told apart from a real id of 0.
                return Id.GetValueOrDefault(0);
            }
        }

        public string InstanceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads the stored "FriendlyName" value rather than a key named after this
                // property.
                return GetValue<string>("FriendlyName");
            }
        }

        public string FullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Built by the shared helper from this entity, so its format follows that helper
                // rather than anything in this class.
                return StringExtensions.GetEntityFullName(this);
            }
        }

        /// <summary>
        /// Carries the same service metadata as the zone properties, but the accessors below ignore
        /// the value store entirely.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always reports enabled. The setter below discards its value, so writes through
                // this property have no effect on what is read back.
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Each zone property maps one-to-one to a store key ("Zone1" to "Zone16") and to a
        /// component attribute name ("#.zone1" to "#.zone16"), with a declared MaxSize of 32. The
        /// key strings in the getter and setter must match exactly, or reads and writes will hit
        /// different slots.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.zone1", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone1");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is stored as given, and this setter calls no position check of its
                // own, so ValidatePosition does not run on this path.
                SetValue("Zone1", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone2", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone2");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone2", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone3", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone3");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone3", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone4", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone4");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone4", value);
            }
        }

        /// <summary>
        /// Zone5 sits at index 4 in the built config list, because indices start at 0 for Zone1.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.zone5", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone5");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone5", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone6", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone6
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone6");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone6", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone7", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone7
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone7");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone7", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone8", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone8
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone8");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone8", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone9", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone9
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone9");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone9", value);
            }
        }

        /// <summary>
        /// Zone10 becomes index 9 in the pair list. Reordering the calls that use these properties
        /// changes the indices the destination receives.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.zone10", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone10
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone10");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone10", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone11", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone11
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone11");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone11", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone12", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone12
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone12");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone12", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone13", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone13
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone13");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone13", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone14", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone14
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone14");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone14", value);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.zone15", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone15
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone15");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone15", value);
            }
        }

        /// <summary>
        /// Zone16 is the last slot, at index 15. A further zone would need its own property and a
        /// matching call in both list-building methods.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.zone16", ReadAccess = 1, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
        public string Zone16
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue<string>("Zone16");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue("Zone16", value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidatePosition(string Position)
        {
            // Null or empty input passes. Otherwise the trimmed value must equal, ignoring case,
            // one of ten names, each accepted in two spellings. For example, " Top-Left " matches
            // "top-left" and "botright" matches "BOTRIGHT", while "top left" with a space matches
            // nothing and throws.
            if (!string.IsNullOrEmpty(Position)
                && !IsPosition(Position, "core", "CORE")
                && !IsPosition(Position, "center", "CENTER")
                && !IsPosition(Position, "left", "LEFT")
                && !IsPosition(Position, "right", "RIGHT")
                && !IsPosition(Position, "top", "TOP")
                && !IsPosition(Position, "bottom", "BOTTOM")
                && !IsPosition(Position, "top-left", "TOPLEFT")
                && !IsPosition(Position, "top-right", "TOPRIGHT")
                && !IsPosition(Position, "bot-left", "BOTLEFT")
                && !IsPosition(Position, "bot-right", "BOTRIGHT"))
            {
                // Position cannot be null here, because the empty check short-circuits first.
                // Whitespace-only input such as "   " is not empty, trims to nothing and matches
                // no name, so it throws with an empty suffix in the message.
                throw new RuleException(true, "Error validating privacy zone position: " + Position.Trim());
            }
        }

        private static bool IsPosition(string position, string name, string alternativeName)
        {
            // Only the input is trimmed. The name arguments are compared as passed, so they must
            // not carry surrounding spaces.
            string trimmed = position.Trim();
            // Ordinal ignore-case comparison folds casing without applying culture-specific rules,
            // so the same input gives the same result on every locale.
            return string.Equals(trimmed, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, alternativeName, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Pairs are appended in fixed zone order, so the same stored values always produce the
            // same output.
            VariantList configList = new VariantList();
            AddZoneToConfig(configList, 0, Zone1);
            AddZoneToConfig(configList, 1, Zone2);
            AddZoneToConfig(configList, 2, Zone3);
            AddZoneToConfig(configList, 3, Zone4);
            AddZoneToConfig(configList, 4, Zone5);
            AddZoneToConfig(configList, 5, Zone6);
            AddZoneToConfig(configList, 6, Zone7);
            AddZoneToConfig(configList, 7, Zone8);
            AddZoneToConfig(configList, 8, Zone9);
            AddZoneToConfig(configList, 9, Zone10);
            AddZoneToConfig(configList, 10, Zone11);
            AddZoneToConfig(configList, 11, Zone12);
            AddZoneToConfig(configList, 12, Zone13);
            AddZoneToConfig(configList, 13, Zone14);
            AddZoneToConfig(configList, 14, Zone15);
            AddZoneToConfig(configList, 15, Zone16);
            // With Zone1 = "a" and Zone3 = "b" and all other zones empty, the list holds 0, "a",
            // 2, "b", and those items are joined with commas into one string.
            return string.Join(",", configList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddZoneToConfig(VariantList ConfigList, uint idx, string Zone)
        {
            if (!string.IsNullOrEmpty(Zone))
            {
                // idx is a uint, so indices enter the list as unsigned values.
                ConfigList.Add(idx);
                ConfigList.Add(Zone);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Builds the same pair list as ToString. The two builders must be kept in step so that
            // the text form and the pushed config agree.
            VariantList configList = new VariantList();
            AddZoneToConfig(configList, 0, Zone1);
            AddZoneToConfig(configList, 1, Zone2);
            AddZoneToConfig(configList, 2, Zone3);
            AddZoneToConfig(configList, 3, Zone4);
            AddZoneToConfig(configList, 4, Zone5);
            AddZoneToConfig(configList, 5, Zone6);
            AddZoneToConfig(configList, 6, Zone7);
            AddZoneToConfig(configList, 7, Zone8);
            AddZoneToConfig(configList, 8, Zone9);
            AddZoneToConfig(configList, 9, Zone10);
            AddZoneToConfig(configList, 10, Zone11);
            AddZoneToConfig(configList, 11, Zone12);
            AddZoneToConfig(configList, 12, Zone13);
            AddZoneToConfig(configList, 13, Zone14);
            AddZoneToConfig(configList, 14, Zone15);
            AddZoneToConfig(configList, 15, Zone16);
            // The whole pair list is sent under the one name "zone". When every zone is empty, an
            // empty list is passed.
            SetDestinationConfig("zone", configList);
        }
    }
}
