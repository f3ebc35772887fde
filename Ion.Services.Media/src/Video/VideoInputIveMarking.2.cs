using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Design;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Design;
using Ion.Services.Media.Common;
using MediaCommon = Ion.Services.Media.Common;
using Ion.Services.Media.Relay;
using Ion.Services.Media.Video.VideoInput;
using Ion.Services.Ports.Common;
using DisplayNameResources = Ion.Services.Media.Display.DisplayName.Resources;
using DescriptionResources = Ion.Services.Media.Display.Description.Resources;
using Ion.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Represents a Ion.Media.Video.VideoIputIveMarking v1.1 configuration.
    /// </summary>
    /// <remarks>
    /// <para>This configuration allows to configure the IVE marking.</para>
    /// </remarks>
    public class VideoInputIveMarking : DataObject, IVideoInputIveMarking, ICommonVideoInputIveMarking, IDataObject, IApiComponent
    {
        /// <summary>
        /// Initializes a new instance of the VideoInputIveMarking class.
        /// </summary>
        /// <param name="videoInputIveMarkingBase">The VideoInputIveMarking configuration.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoInputIveMarking(VideoInputIveMarkingBase videoInputIveMarkingBase)
            : base()
        {
        }

        /// <summary>
        /// Gets the VideoInputIveMarking configuration.
        /// </summary>
        public IVideoInputIveMarkingBase Base
        {
            // The constructor argument is not stored, so this getter returns null for every
            // instance.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(IVideoInputIveMarkingBase); }
        }

        /// <summary>
        /// Gets the unique id of the videoInput.
        /// </summary>
        public int VideoInputUniqueId
        {
            // This always returns 0, so it cannot tell one video input from another.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
        }

        /// <summary>
        /// Gets the video input instance name.
        /// </summary>
        public string InstanceName
        {
            // This always returns null, so callers that build text from the instance name must
            // handle null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
        }

        /// <summary>
        /// Gets the video input full name.
        /// </summary>
        public string FullName
        {
            // This always returns null, like InstanceName, so a full name is never available from
            // this object.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
        }

        /// <summary>
        /// Gets or sets if the IVE marking is enabled.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override bool Enabled
        {
            // The getter always reports false, whatever was last assigned. It is exposed as
            // "#.enabled" with Viewer read access and no write role in the attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(bool); }
            // The assigned value is discarded, so a following read still gives false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the orientation associated to the default IVE marking profile.
        /// </summary>
        [Property(ComponentAttributeName = "#.defaultorientation", PossibleValues = "DefaultOrientationValues",
                 IsPossibleValuesDynamic = true, ReadAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string DefaultOrientation
        {
            // The allowed values come from DefaultOrientationValues and are marked dynamic, so
            // they can differ per video input. The getter always returns null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
            // The assignment is discarded without being checked against DefaultOrientationValues.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets the possible values of the default orientation.
        /// </summary>
        public string DefaultOrientationValues
        {
            // This feeds PossibleValues on DefaultOrientation, so the property name must stay the
            // same. It always returns null, which leaves no list of choices.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
        }

        /// <summary>
        /// Gets or sets the Lens RPL image.
        /// </summary>
        [Property(ComponentAttributeName = "#.lensrpl", ReadAccess = CurrentRole.Viewer, MaxSize = 63,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string LensRPL
        {
            // The attribute limits "#.lensrpl" to 63 characters. This getter always returns null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
            // The value is dropped without the 63-character MaxSize being checked.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the asymetrical Compression Map file.
        /// </summary>
        [Property(ComponentAttributeName = "#.acs", ReadAccess = CurrentRole.Viewer, MaxSize = 63,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string ACS
        {
            // The attribute limits "#.acs" to 63 characters, the same cap as LensRPL. This getter
            // always returns null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
            // The value is dropped, and MaxSize is not checked.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets as a string the IVE marking specifications.
        /// </summary>
        /// <returns>The videoinputIveMarking values as a string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() { return default(string); }

        /// <summary>
        /// Set current configuration values to destination.
        /// </summary>
        /// <param name="ConfigList">A list of Ion.Helpers.MediaConfig.Property which contains all config values.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetValueToDestination(VariantList ConfigList) { DoNothing.No(); }

        /// <summary>
        /// Update given properties to destination.
        /// </summary>
        /// <param name="propNameList">The property name list to be updated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigToDestination(PropertyNameList propNameList) { DoNothing.No(); }


        /// <summary>
        /// Update the values to the default ones
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDefaultValues(VideoInputIveMarkingBase cfg, VideoInput.IdentityInfo idInfo)
        { DoNothing.No(); }

        /// <summary>
        /// Force the values
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForceValues(VideoInputIveMarkingBase cfg, VideoInput.IdentityInfo idInfo) { DoNothing.No(); }
    }
}
