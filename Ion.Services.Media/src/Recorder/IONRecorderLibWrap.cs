/*
 * Declares the entry points of the native recorder library Ion.Unmanaged.dll for managed code.
 * IonRecorderCreateInstance returns a native handle that every other call takes as its first
 * argument, and IonRecorderDeleteInstance releases it. A source registered with
 * IonRecorderRegisterVideoSource yields an Int32 id, which is then used by Start, Stop,
 * Unregister, the update, mute and alarm calls. SetLastError lets callers read the native error
 * with Marshal.GetLastWin32Error straight after a call, and SuppressUnmanagedCodeSecurity skips
 * the runtime's permission stack walk on each call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Media.Recorder
{
     /// <summary>
     /// Having no access modifier, the class is internal, so only this assembly can call these
     /// declarations.
     /// </summary>
     class IONRecorderLibWrap
     {
        /// <summary>
        /// Create the IonRecorder instance
        /// </summary>
         [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
        public static extern IntPtr IonRecorderCreateInstance();

        /// <summary>
        /// Delete the IonRecorder instance
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
        public static extern void IonRecorderDeleteInstance (IntPtr instance);

         /// <summary>
         /// Start the recorder
         /// </summary>
         [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
        public static extern void IonRecorderStart (IntPtr instance, Int32 Id);

         /// <summary>
         /// Stop the Recorder
         /// </summary>
         [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
        public static extern void IonRecorderStop (IntPtr instance, Int32 Id);
      
          /// <summary>
          /// Setup the storage force before IonRecorderStart is invoked
          /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
        public static extern void IonRecorderSetStorageParams (IntPtr instance, string storagePath,
          uint minFileDuration, uint maxFileDuration, uint maxFileSize, bool useLocalTime, uint recEventId, bool SimpleMode);

          /// <summary>
          /// Enum for the common encryption.
          /// </summary>
          public enum EncryptionType : int
          {
              /// <summary>
              /// These values cross to native code as plain ints, so the numbers, not the names,
              /// are what the native side receives.
              /// </summary>
              NONE = 0,
              Twofish = 1,
              Aes256 = 2
          }

          /// <summary>
          /// Flags for the signature format
          /// </summary>
          [Flags]
          public enum SignatureFormat : int
          {
              /// <summary>
              /// With [Flags], NONE (0) means no signature bits are set.
              /// </summary>
              NONE = 0,
              /// <summary>
              /// Further formats would be combined with this bit by bitwise OR, so each one needs
              /// its own power of two.
              /// </summary>
              SHA256_FRAME_FILE = 0x1,
          }

          /// <summary>
          /// Set the data encryption
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderSetEncryptionKey(IntPtr instance, string key, EncryptionType type);

          /// <summary>
          /// Register a video source that will subsequently use IonRecorderStart/Stop
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern Int32 IonRecorderRegisterVideoSource (IntPtr instance, string DeviceSerial, Int32 board, 
            Int32 input, Int32 streamId, string friendlyCameraName);

          /// <summary>
          /// Unregister a previously registered video source
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderUnregisterVideoSource(IntPtr instance, Int32 Id);

          /// <summary>
          /// Links the registered source id to an audio stream id.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderUpdateMediaAssociation(IntPtr instance, Int32 Id, Int32 audioStreamId);

          /// <summary>
          /// Renames a source after registration, using the id that registration returned.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderUpdateFriendlyCameraName(IntPtr instance, Int32 Id, string friendlyCameraName);

          /// <summary>
          /// Mute is passed as a 32-bit integer, not a bool, so the native side receives the raw
          /// number.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
		  public static extern void IonRecorderMuteAudio(IntPtr instance, Int32 Id, Int32 Mute);

		  /// <summary>
		  /// The result is a bit mask; for example, (result &amp;
		  /// SignatureFormat.SHA256_FRAME_FILE) != 0 tests frame signing support.
		  /// </summary>
		  [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
		  public static extern SignatureFormat IonRecorderGetSupportedSignatureFormat(IntPtr instance);

          /// <summary>
          /// The return value is read as one byte (I1); without this attribute the default bool
          /// marshalling would read a four-byte value.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          [return: MarshalAs(UnmanagedType.I1)]
          public static extern bool IonRecorderSetSignatureFormat(IntPtr instance, SignatureFormat Format);

          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderSetDeviceName (IntPtr instance, string DeviceName);

          /// <summary>
          /// Only the raw pointer is passed, so the memory it points to must remain valid for the
          /// duration of the call.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderSetAlarmsDefinition (IntPtr instance, IntPtr Variant);

          /// <summary>
          /// Adds a single alarm definition by id and name, unlike the call above, which passes the
          /// whole set through one pointer.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderAddAlarmsDefinition (IntPtr instance, Int32 AlarmId, string AlarmName);

          /// <summary>
          /// On is an integer flag and Timestamp an unsigned 64-bit value, both passed to the
          /// native side unchanged.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderTriggerAlarm (IntPtr instance, Int32 Id, Int32 AlarmId, Int32 On, string  pSource, UInt64 Timestamp);

          /// <summary>
          /// Targets the source with the given registration id.
          /// </summary>
          [DllImport("Ion.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity()]
          public static extern void IonRecorderTriggerFileClose (IntPtr instance, Int32 Id);
     }
}
