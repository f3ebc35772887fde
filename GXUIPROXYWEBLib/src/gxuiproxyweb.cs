#pragma warning disable 108, 114

namespace GXUIPROXYWEBLib
{
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A string list whose members all take a BSTR and return nothing, so results come back only
	/// through out parameters or COM errors.
	/// </summary>
	[ComImport, Guid("97F9A881-2438-4ED5-838A-9D909234DE5E"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class GxStringListClass : IGxStringList, GxStringList
	{
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Insert([In][MarshalAs(UnmanagedType.BStr)] string bstrGuid);

		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Erase([In][MarshalAs(UnmanagedType.BStr)] string bstrGuid);

		/// <summary>
		/// The found flag comes back in pbFound rather than as a return value, so callers must read
		/// the out argument.
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Find([In][MarshalAs(UnmanagedType.BStr)] string bstrGuid, out bool pbFound);

		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EraseAll();
	}

	/// <summary>
	/// The ComSourceInterfaces value is a null-separated list ending in a double null, naming one
	/// event interface. Implementing _IGxListEntityProxyEvents_Event lets managed handlers
	/// subscribe to the COM object's events. IEnumerable makes the proxy usable in foreach.
	/// </summary>
	[ComImport, ComSourceInterfaces("GXUIPROXYWEBLib._IGxListEntityProxyEvents\0\0"), Guid("4009F9E3-EB24-4729-9655-530DD6C3E9C3"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class GxListEntityProxyClass : IGxListEntityProxy, GxListEntityProxy, _IGxListEntityProxyEvents_Event, IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM id for _NewEnum. The custom marshaler wraps the COM
		/// IEnumVARIANT it returns as an IEnumerator, so foreach over the proxy walks the COM
		/// collection.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// guid is marshaled as a VARIANT, so any value the VARIANT conversion accepts can be
		/// passed. The new item arrives as a late-bound IDispatch object in ppItem and must be cast
		/// or called dynamically.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Add([In][MarshalAs(UnmanagedType.Struct)] object guid, [MarshalAs(UnmanagedType.IDispatch)] out object ppItem);

		/// <summary>
		/// index also travels as a VARIANT, so the type of value passed decides how the COM side
		/// interprets it.
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Remove([In][MarshalAs(UnmanagedType.Struct)] object index);

		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveAll();

		/// <summary>
		/// Both the return value and the message are VARIANTs. The return carries one value and
		/// out_bstrErrorMsg carries the other, so callers need both to report a failure.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetLastError([MarshalAs(UnmanagedType.Struct)] out object out_bstrErrorMsg);
	}

	/// <summary>
	/// Each compression class below exposes SaveCompressionChanges at DispId 20, so a late-bound
	/// caller can commit settings on any of them with the same dispatch id.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("3506C563-85CE-4876-8D90-3BD63C982FF7"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class GxSonyMjpegVideoCompressionClass : IGxSonyMjpegVideoCompression, GxSonyMjpegVideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("8DCDDB0C-DCC8-4190-A01C-166A057F4D3B")]
	public class GxPanasonicMpeg4VideoCompressionClass : IGxPanasonicMpeg4VideoCompression, GxPanasonicMpeg4VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[ComImport, Guid("B7F6A8A6-7A7A-4C5B-AF26-A81486BB481F"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class GxJpegMotionVideoCompressionClass : IGxJpegMotionVideoCompression, GxJpegMotionVideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[ClassInterface(ClassInterfaceType.None), ComImport, Guid("637E53B0-86CC-4CA9-86E3-5A36DFBC64AE"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class GxDranetiaMpeg4VideoCompressionClass : IGxDranetiaMpeg4VideoCompression, GxDranetiaMpeg4VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[ClassInterface(ClassInterfaceType.None), Guid("08C77773-BC72-41BB-99DD-0E90A426A9B8"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class GxSonyH264VideoCompressionClass : IGxSonyH264VideoCompression, GxSonyH264VideoCompression
	{
		/// <summary>
		/// The bool return has no MarshalAs, so the default COM interop bool conversion applies. It
		/// pairs with EnableBitrateControl at DispId 2.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsBitrateControlled();

		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableBitrateControl([In] bool fValue);

		/// <summary>
		/// SaveCompressionChanges is exposed after the bitrate members, so settings changed through
		/// EnableBitrateControl can be committed with this call.
		/// </summary>
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[Guid("0EF21625-1898-4C9D-B128-E90DD331D598"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class GxSiemensMpeg2VideoCompressionClass : IGxSiemensMpeg2VideoCompression, GxSiemensMpeg2VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[Guid("FA6069AD-6598-4B3B-A65A-2B24A6FAE729"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport, ClassInterface(ClassInterfaceType.None)]
	public class GxSiemensMpeg4VideoCompressionClass : IGxSiemensMpeg4VideoCompression, GxSiemensMpeg4VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport, Guid("F8B7EF40-FC70-4A0F-9250-FD7D1FBCC2E4")]
	public class GxSonyMpeg4VideoCompressionClass : IGxSonyMpeg4VideoCompression, GxSonyMpeg4VideoCompression
	{
		/// <summary>
		/// This class has the same three members at the same DispIds (1, 2 and 20) as
		/// GxSonyH264VideoCompressionClass, so code written against those ids can drive either
		/// class.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsBitrateControlled();

		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableBitrateControl([In] bool fValue);

		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("5E5814B6-6025-4D63-B9CE-365BE38B434D"), ComImport, ClassInterface(ClassInterfaceType.None)]
	public class GxPanasonicMjpegVideoCompressionClass : IGxPanasonicMjpegVideoCompression, GxPanasonicMjpegVideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	/// <summary>
	/// Like the other single-method compression classes, this declares only SaveCompressionChanges.
	/// Any other members come from the interfaces it implements.
	/// </summary>
	[Guid("CB463C12-6B3F-4712-A15A-774077BED44C"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class GxOpenVideoH264VideoCompressionClass : IGxOpenVideoH264VideoCompression, GxOpenVideoH264VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport, Guid("169D56CC-BFE8-464A-A46D-358E76872F07")]
	public class GxIQeyeH264VideoCompressionClass : IGxIQeyeH264VideoCompression, GxIQeyeH264VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[Guid("274612B9-E865-4845-8AAB-D24A57166EB7"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
	public class GxDranetiaH264VideoCompressionClass : IGxDranetiaH264VideoCompression, GxDranetiaH264VideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport, Guid("AF6D4D38-C006-4072-9B9F-E1B417A8F0F8"), ClassInterface(ClassInterfaceType.None)]
	public class GxSiemensMjpegVideoCompressionClass : IGxSiemensMjpegVideoCompression, GxSiemensMjpegVideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	[TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("92763FBD-5266-49EC-88C7-8273662841C5"), ComImport, ClassInterface(ClassInterfaceType.None)]
	public class GxIQeyeMjpegVideoCompressionClass : IGxIQeyeMjpegVideoCompression, GxIQeyeMjpegVideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}

	/// <summary>
	/// The last compression class repeats the DispId 20 save pattern. Adding a class means giving
	/// it its own Guid and matching interfaces, while keeping DispId 20 for the save call.
	/// </summary>
	[Guid("CD13E216-80CA-4736-B60D-93468A4863A7"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
	public class GxJpegVideoCompressionClass : IGxJpegVideoCompression, GxJpegVideoCompression
	{
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveCompressionChanges();
	}
}
