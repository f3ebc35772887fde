/*
 * Stores one boxed value in a struct together with a type tag, identifier and size. Every typed
 * property writes the same slot and reads it back through Convert, so setting String to "42" and
 * reading Int32 gives 42, while an unconvertible value throws. A separate class keeps the
 * unmanaged library name as a constant.
 */
using System;

namespace Ion.Framework.Helpers
{
	#region Variant type
	public struct Variant
	{
		/// <summary>
		/// The setters never update this tag, so callers must keep it in step with the value.
		/// </summary>
		public VariantEnum VariantType;
		public uint Identifier;
		public uint Size;
		/// <summary>
		/// Shared by all accessors; the last write wins.
		/// </summary>
		private object m_Value;
		
		public short Int16 { get { return Convert.ToInt16( m_Value ); } set { m_Value = value; } }
		public ushort UInt16 { get { return Convert.ToUInt16( m_Value ); } set { m_Value = value; } }
		public int Int32 { get { return Convert.ToInt32( m_Value ); } set { m_Value = value; } }
		public uint UInt32 { get { return Convert.ToUInt32( m_Value ); } set { m_Value = value; } }
		public Int64 Int64 { get { return Convert.ToInt64( m_Value ); } set { m_Value = value; } }
		public ulong UInt64 { get { return Convert.ToUInt64( m_Value ); } set { m_Value = value; } }
		public bool Boolean { get { return Convert.ToBoolean( m_Value ); } set { m_Value = value; } }
		public char Char { get { return Convert.ToChar( m_Value ); } set { m_Value = value; } }
		public byte Byte { get { return Convert.ToByte( m_Value ); } set { m_Value = value; } }
		public char Char16 { get { return Convert.ToChar( m_Value ); } set { m_Value = value; } }
		public int Result { get { return Convert.ToInt32( m_Value ); } set { m_Value = value; } }
		public string String { get { return Convert.ToString( m_Value ); } set { m_Value = value; } }
		/// <summary>
		/// The cast yields null instead of throwing when the slot holds another type.
		/// </summary>
		public byte[] Data { get { return m_Value as byte[]; } set { m_Value = value; } }
		public VariantList VariantList { get { return m_Value as VariantList; } set { m_Value = value; } }
		public object Value { get { return m_Value; } }
	}
	#endregion

	#region DllImportWrapper2
	public class DllImportWrapper2
	{
		/// <summary>
		/// Being const, this value is copied into each referencing assembly at compile time.
		/// </summary>
		public const string unmanagedDll = "Ion.Unmanaged.dll";
	}
	#endregion
}
