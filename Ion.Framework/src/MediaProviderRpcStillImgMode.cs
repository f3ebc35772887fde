namespace Ion.Framework
{
	/// <summary>
	/// Media provider rpc still img mode.
	/// </summary>
	public enum MediaProviderRpcStillImgMode
	{
		/// <summary>
		/// DISABLED is 0, the default for an unset field.
		/// </summary>
		DISABLED,
		CHARGING,
		PRIVACY,
		NOSENSOR,
		NO_GATEWAY_LICENCE,
		STREAM_LIMIT_EXCEEDED,
		STREAM_NOT_AVAILABLE,
		// Other spellings of the members above, used by other parts (same values).
		eRpcStillImgMode_DeviceStreamLimitExceeded = STREAM_LIMIT_EXCEEDED,
		eRpcStillImgMode_DeviceStreamNotAvailable = STREAM_NOT_AVAILABLE,
		eRpcStillImgMode_GatewayLicenseDenied = NO_GATEWAY_LICENCE,
		eRpcStillImgMode_Normal = DISABLED,
	}
}
