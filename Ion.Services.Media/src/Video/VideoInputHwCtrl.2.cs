/*
 * Exposes one video input's hardware control settings (serial control, auxiliary power and data
 * level) as string properties on a DataObject that also implements IVideoInputHwCtrl and
 * IApplyContextMember. Three of these properties carry Ion.Framework.Property attributes that bind
 * them to the "media" HTTP service and VideoInputManagerService, and each one names a companion
 * Values property that reads possible values from the matching SERIALCTRL, AUXPOWER or DATALEVEL
 * member. Getters read the fields _Instance, _FullName, _SerialProtocol, _SerialLevel, _Id and
 * _ComInstance. Setters, the constructor and the transfer methods change no state here, and the
 * helpers return fixed values, so no call order is required. Every method and accessor is marked
 * NoInlining.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;

using Ion.Framework.Service;
using Ion.Common.Log;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Framework.Helpers;

using Ion.OnVif.HardwareCommunication.Rpc;
using Ion.Services.Media.Audio;

using Ion.Services.Media.Video;
using Ion.Services;

//comments in this file are to be used for doxygen only!!!! To make normal comments, use another style to not confuse doxygen!	
namespace Ion.Services.Media.Video
{
    internal partial class VideoInputHwCtrl : DataObject, IVideoInputHwCtrl, IApplyContextMember
    {
        /// <summary>
        /// The body stores none of BoardCpuId, inst or inputCfgInfo, so constructing the object
        /// sets no fields from these arguments.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VideoInputHwCtrl(global::Ion.Framework.BoardInfoBoardCpuInfo BoardCpuId, int inst, global::Ion.Framework.InputCfgInfo inputCfgInfo)
    {
    }
        /// <summary>
        /// The body is empty, so calling it changes no possible-value lists.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitPossibleValues()
        {
        }
        #region Availability - common
        /// <summary>
        /// Returns true unconditionally, so data level counts as available for every input,
        /// whatever its board or configuration.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool DataLevelAvailable() 
        { 
        return true; 
        }
        /// <summary>
        /// Returns true unconditionally, like the other availability checks.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AuxPowerAvailable() 
        { 
        return true; 
        }
        /// <summary>
        /// Returns true unconditionally, so serial control is reported as available for every
        /// input.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SerialCtrlAvailable() 
        { 
        return true; 
        }
        /// <summary>
        /// Returns _Instance as it is, with no substitution, so a null field yields null.
        /// </summary>
        public string InstanceId
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return _Instance; } 
        }
        public string FullName
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return _FullName; } 
        }
        /// <summary>
        /// The PossibleValues argument names the SerialCtrlValues property declared below, which
        /// supplies the list from SERIALCTRL.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.serialctrl"
            , IsPublic = false
            , PossibleValues = "SerialCtrlValues"
            , IsPossibleValuesDynamic = true
            , ReadAccess = Ion.Framework.AccessLevel.ReadWrite
            , WriteAccess = Ion.Framework.AccessLevel.Fi
            , HttpServiceName = "media"
            , ServiceName = "VideoInputManagerService"
            , IsCodeDefined = true)]
        public string SerialCtrl 
        { 
        // The text comes from SERIALCTRL.ToString(), not from a backing string.
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return SERIALCTRL.ToString(); } 
        // The assigned value is dropped, so reading the property back still returns SERIALCTRL's
        // text.
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set { } 
        }
        public string SerialCtrlValues 
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return SERIALCTRL.PossibleValues; } 
        }
        /// <summary>
        /// Unlike the three attributed properties, this one carries no Property attribute. Its text
        /// comes from converting _SerialProtocol with
        /// MediaProviderRpcProvider.SerialProtocolToString.
        /// </summary>
        public string SerialProtocol 
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return MediaProviderRpcProvider.SerialProtocolToString(_SerialProtocol); } 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set { } 
        }
        /// <summary>
        /// Converts _SerialLevel through SerialLevelToString, and the empty setter leaves that
        /// field unchanged.
        /// </summary>
        public string SerialLevel 
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return SerialLevelToString(_SerialLevel); } 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set { } 
        }
        /// <summary>
        /// Same binding pattern as SerialCtrl, with AuxPowerValues naming the property that
        /// supplies the possible values.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.auxpower"
            , IsPublic = false
            , PossibleValues = "AuxPowerValues"
            , IsPossibleValuesDynamic = true
            , ReadAccess = Ion.Framework.AccessLevel.ReadWrite
            , WriteAccess = Ion.Framework.AccessLevel.Fi
            , HttpServiceName = "media"
            , ServiceName = "VideoInputManagerService"
            , IsCodeDefined = true)]
        public string AuxPower 
        { 
        // The text comes from AUXPOWER.ToString(), and a write has no effect on it.
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return AUXPOWER.ToString(); } 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set { } 
        }
        public string AuxPowerValues 
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return AUXPOWER.PossibleValues; } 
        }
        /// <summary>
        /// Same binding pattern again, with DataLevelValues reading DATALEVEL.PossibleValues.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.datalevel"
            , IsPublic = false
            , PossibleValues = "DataLevelValues"
            , IsPossibleValuesDynamic = true
            , ReadAccess = Ion.Framework.AccessLevel.ReadWrite
            , WriteAccess = Ion.Framework.AccessLevel.Fi
            , HttpServiceName = "media"
            , ServiceName = "VideoInputManagerService"
            , IsCodeDefined = true)]
        public string DataLevel 
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return DATALEVEL.ToString(); } 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set { } 
        }
        public string DataLevelValues 
        { 
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return DATALEVEL.PossibleValues; } 
        }
        #endregion Availability - common

        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override String ToString() 
        {
            // Joins the two fields with fixed labels, so _Id 3 and _ComInstance 1 give "Id= 3 Com=
            // 1".
            return "Id= " + _Id + " Com= " + _ComInstance;
        }

        #region Helper Functions
        /// <summary>
        /// The body is empty, so ConfigList is never read and nothing is written anywhere.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetValueToDestination(VariantList ConfigList)
        {
        }
        #endregion

        #region IViewDataObject Members
        /// <summary>
        /// The body is empty, so no property named in propNameList is sent.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetConfigToDestination(List<string> propNameList)
        {
        }
        /// <summary>
        /// Although ValuesList is passed by ref, the body neither replaces it nor adds entries, so
        /// the caller gets back its own dictionary unchanged.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetStatusFromDestination(ref Dictionary<MediaProviderRpcInputCtrlConfig, Object> ValuesList)
        {
        }
        /// <summary>
        /// Returns true for any ElementsToApply, including an empty list or null, because the list
        /// is never read.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Apply(List<string> ElementsToApply)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Returns default(MediaProviderRpcHwCtrlLevel), the enum's zero value, for every input,
        /// including null or unknown strings.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        MediaProviderRpcHwCtrlLevel RpcLevel(String level)
        {
            return default(MediaProviderRpcHwCtrlLevel);
        }
        /// <summary>
        /// Returns null for every level, so a caller that dereferences the result must handle null.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String LevelString(MediaProviderRpcHwCtrlLevel level)
        {
            return null;
        }
        /// <summary>
        /// Returns null for every InputCfgLevelSelect value.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string LevelSelectString(InputCfgLevelSelect level)
        {
            return null;
        }

        /// Add Element to be applied later, or apply immediately if not in context
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void AddToContextOrApply(String Element)
        {
        }

        /// <summary>
        /// Returns null whatever enum is passed.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String EnumToString(global::System.Enum level)
        {
            return null;
        }
        /// <summary>
        /// Returns null whatever enum is passed, like EnumToString.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String EnumToDisplayString(global::System.Enum level)
        {
            return null;
        }
        /// <summary>
        /// Returns null whatever enum is passed.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String EnumToConfigString(global::System.Enum level)
        {
            return null;
        }
        /// <summary>
        /// Returns null whatever enum is passed, so none of the four enum helpers yields text here.
        /// </summary>
        [MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String EnumToRpcString(global::System.Enum level)
        {
            return null;
        }
    }
}
