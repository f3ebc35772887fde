/*
 * Exception identified by an error code rather than a fixed text: Message looks the code up in
 * StringTable with the stored arguments, and the code's prefix sets the severity. The facility
 * defaults to the calling assembly's full name and HResult to 500. Wrapping an exception adopts
 * the code, facility, arguments and HResult of the nearest IonException in its inner chain. The
 * classes after it are message-only exceptions.
 */
using System;
using System.Runtime.Serialization;
using System.Resources;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
    [Serializable]
    public class IonException : Exception
    {
        /// <summary>
        /// Passed to StringTable.Load along with the code; only the designMode constructor and
        /// deserialization change it from false.
        /// </summary>
        bool designMode = false;

        object[] args;

        SeverityCode severityCode = SeverityCode.Error;
		string facilityCode = string.Empty;
		string errorCode = string.Empty;

		public IonException(string message, string facilityCode, string errorCode, object[] args) : base(message)
		{
			this.facilityCode = facilityCode;
			this.ErrorCode = errorCode;
			this.args = args;
			base.HResult = 500;
		}

		public IonException(string errorCode, params object[] args)
		{
			// GetCallingAssembly names the assembly whose code invoked this constructor, not the
			// one that declares IonException.
			this.facilityCode = System.Reflection.Assembly.GetCallingAssembly().FullName;
			this.ErrorCode = errorCode;
			base.HResult = 500;
			this.args = args;
		}

		public IonException(string errorCode, int hresult, params object[] args)
		{
			this.facilityCode = System.Reflection.Assembly.GetCallingAssembly().FullName;
			this.ErrorCode = errorCode;
			base.HResult = hresult;
			this.args = args;
		}

		public IonException(bool designMode, string errorCode, params object[] args)
		{
			this.facilityCode = System.Reflection.Assembly.GetCallingAssembly().FullName;
			this.ErrorCode = errorCode;
			base.HResult = 500;
			this.args = args;
            this.designMode = designMode;
		}

		/// <summary>
		/// inner must not be null, since its Message is read before the body runs. For example, an
		/// IOException wrapping an IonException with code W_DISK leaves this exception with W_DISK,
		/// Warning severity and that exception's facility, arguments and HResult instead of the
		/// ones passed here.
		/// </summary>
		public IonException(Exception inner, string errorCode, params object[] args) : base(inner.Message, inner)
		{
			this.facilityCode = System.Reflection.Assembly.GetCallingAssembly().FullName;
			this.ErrorCode = errorCode;
			this.args = args;
            base.HResult = 500;

            // The condition does all the stepping, so the body is empty. inner ends as the first
            // IonException found, or as null once the chain runs out.
            while (!(inner is IonException) && (inner = inner.InnerException) != null)
            {
            }

            if (inner != null && inner is IonException)
            {
                this.facilityCode = (inner as IonException).FacilityCode;
                this.ErrorCode    = (inner as IonException).ErrorCode;
                this.args         = (inner as IonException).Params;
                base.HResult      = (inner as IonException).HResult;
            }
		} 
		
		public IonException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reads the same keys that GetObjectData writes; the severity comes back as stored
			// instead of being derived again from the code.
			this.severityCode = (SeverityCode) info.GetValue("severity.code", typeof(SeverityCode));
			this.facilityCode = (string) info.GetValue("facility.code", typeof(string));
			this.errorCode = (string) info.GetValue("error.code", typeof(string));
			this.args = (object[]) info.GetValue("args", typeof(object[]));
			this.designMode = (bool)info.GetValue("designMode", typeof(bool));
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			
			info.AddValue("severity.code", this.severityCode);
			info.AddValue("facility.code", this.facilityCode);
			info.AddValue("error.code", this.errorCode);
			info.AddValue("args", this.args);
            info.AddValue("designMode", this.designMode);
		}
		
		// Override the ToString method to print our exception message
		public override string ToString()
		{
			string message = string.Empty;
			// With a code, the output starts with the looked-up text and then labels what follows.
			// That is the message given to the base constructor (or the runtime's default when
			// none was given), then the base description.
			if(this.errorCode != string.Empty)
			{
				message = "message:\n" + this.Message + "\n\n";
				message += "Exception message:";
			}
            return (message + base.Message + "\n" + base.ToString());
		}


		public override string Message
		{
            get
            {
		        string s = StringTable.Load(designMode, this.errorCode, args); 
		        // An empty lookup means the code has no entry, so the text for E_UNKNOW_ERROR_CODE
		        // is loaded instead, with the code as its argument.
		        if (s.Length > 0)
				{
					return s; 
				}
				else
				{
					return StringTable.Load("E_UNKNOW_ERROR_CODE", errorCode); 
				}
            }
		}
		
		public SeverityCode SeverityCode 
		{
			get
			{
				return this.severityCode;
			}
			set
			{
				this.severityCode = value;
			}
		}
		
		public string FacilityCode
		{
			get
			{
				return this.facilityCode;
			}
			set
			{
				this.facilityCode = value;
			}
		}
		
		public string ErrorCode
		{
			get
			{
				return this.errorCode;
			}
			set
			{
				this.errorCode = value;
				// Setting the code always re-derives the severity, overwriting any value set
				// earlier through SeverityCode. A null code throws here, since StartsWith is
				// called on it.
				this.severityCode = this.ParseSeverityCode(value);
			}
		}
		
		public object[] Params
		{
			get
			{
				return this.args;
			}
			set
			{
				this.args = value;
			}
		}
		
        public int HResult
        {
            get
            {
                return base.HResult;
            }
        }

		private SeverityCode ParseSeverityCode(string errorCode)
		{
			// For example, "W_TIMEOUT" gives Warning, while a code with none of the three
			// prefixes, such as "TIMEOUT", falls through to Error.
			if(errorCode.StartsWith("I_"))
			{
				return SeverityCode.Information;
			}
			else if(errorCode.StartsWith("W_"))
			{
				return SeverityCode.Warning;
			}
			else if(errorCode.StartsWith("E_"))
			{
				return SeverityCode.Error;
			}
			
			return SeverityCode.Error;
		}
    }
	
	[Serializable]
	public class NoObjectAvailableException : Exception
	{
		public NoObjectAvailableException(string message) : base(message)
		{
		}
	}
	
	[Serializable]
	public class IncompatibleTypeException : Exception
	{
		public IncompatibleTypeException(string message) : base(message)
		{
		}
	}
	
	[Serializable]
	public class ObjectNotInPoolException : Exception
	{
		public ObjectNotInPoolException(string message) : base(message)
		{
		}
	}

	[Serializable]
	public class InvalidRangeException : Exception
	{
		public InvalidRangeException() : base()
		{
		}

		public InvalidRangeException(string message) : base(message)
		{
		}
	}

	[Serializable]
	public class CpuUnavailableException : Exception
	{
		public CpuUnavailableException() : base()
		{
		}

		public CpuUnavailableException(string message) : base(message)
		{
		}
	}

	[Serializable]
	public class VideoInputException : Exception
	{
		public VideoInputException() : base()
		{
		}

		public VideoInputException(string message) : base(message)
		{
		}
	}

	[Serializable]
	public class ConfigurationException : Exception
	{
		public ConfigurationException() : base()
		{
		}

		public ConfigurationException(string message) : base(message)
		{
		}
	}
}
