/*
 * Exposes the device-service operations for IP address filters, the access policy file and device
 * certificates over the WCF channel, each in three call styles: a blocking call, a Begin/End pair,
 * and an event-based Async method. Each Async method creates three delegates on first use and
 * caches them, then hands them to ClientBase.InvokeAsync. InvokeAsync calls the OnBegin adapter to
 * unpack an object[] of arguments, then the OnEnd adapter to pack any result into an object[],
 * then the OnCompleted handler to raise the matching Completed event. For the certificate calls,
 * the Device interface is implemented explicitly with request and response message objects. The
 * public overloads build those requests from plain parameters and unwrap one field of the
 * response, reaching the explicit members through a cast to Device.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using Ion.OnVif.Client.Services;

namespace Ion.OnVif.Client.Services
{
	public partial class DeviceClient : ClientBase<Device>, Device
	{
		/// <summary>
		/// Asynchronous-programming-model form of the set operation. EndSetIPAddressFilter must be
		/// given the IAsyncResult returned here, and a fault from the service is thrown from that
		/// End call rather than from Begin.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginSetIPAddressFilter(IPAddressFilter IPAddressFilter, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginSetIPAddressFilter(IPAddressFilter, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndSetIPAddressFilter(IAsyncResult result)
		{
			base.Channel.EndSetIPAddressFilter(result);
		}

		/// <summary>
		/// Has the shape InvokeAsync expects of a begin delegate. inValues is the one-element array
		/// built in SetIPAddressFilterAsync, so index 0 holds whatever filter the caller passed,
		/// null included, and it is forwarded unchanged.
		/// </summary>
		private IAsyncResult OnBeginSetIPAddressFilter(object[] inValues, AsyncCallback callback, object asyncState)
		{
			IPAddressFilter iPAddressFilter = (IPAddressFilter)inValues[0];
			return BeginSetIPAddressFilter(iPAddressFilter, callback, asyncState);
		}

		/// <summary>
		/// Returns null because the operation has no result. EndSetIPAddressFilter is still called
		/// so the call completes and any fault is thrown here; InvokeAsync catches it and reports
		/// it as the Error of the completed event.
		/// </summary>
		private object[] OnEndSetIPAddressFilter(IAsyncResult result)
		{
			EndSetIPAddressFilter(result);
			return null;
		}

		/// <summary>
		/// Receives as state the InvokeAsyncCompletedEventArgs built by InvokeAsync. When no
		/// handler is subscribed, the outcome, including any error, is dropped without notice. Only
		/// Error, Cancelled and UserState are copied across, because a void operation has no
		/// Results.
		/// </summary>
		private void OnSetIPAddressFilterCompleted(object state)
		{
			if (SetIPAddressFilterCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				SetIPAddressFilterCompleted(this, new AsyncCompletedEventArgs(invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		/// <summary>
		/// Starts the call with no user state, so UserState on the completed event is null.
		/// </summary>
		public void SetIPAddressFilterAsync(IPAddressFilter IPAddressFilter)
		{
			SetIPAddressFilterAsync(IPAddressFilter, null);
		}

		/// <summary>
		/// Each of the three delegates is created only when its field is still null, so later calls
		/// on the same client reuse the same instances. userState comes back unchanged as UserState
		/// on SetIPAddressFilterCompleted, which lets a handler tell overlapping calls apart.
		/// </summary>
		public void SetIPAddressFilterAsync(IPAddressFilter IPAddressFilter, object userState)
		{
			if (onBeginSetIPAddressFilterDelegate == null)
			{
				onBeginSetIPAddressFilterDelegate = OnBeginSetIPAddressFilter;
			}
			if (onEndSetIPAddressFilterDelegate == null)
			{
				onEndSetIPAddressFilterDelegate = OnEndSetIPAddressFilter;
			}
			if (onSetIPAddressFilterCompletedDelegate == null)
			{
				onSetIPAddressFilterCompletedDelegate = OnSetIPAddressFilterCompleted;
			}
			// The filter is wrapped as the single element of a new array, which is the array
			// OnBeginSetIPAddressFilter reads index 0 of.
			InvokeAsync(onBeginSetIPAddressFilterDelegate, new object[]
			{
				IPAddressFilter
			}, onEndSetIPAddressFilterDelegate, onSetIPAddressFilterCompletedDelegate, userState);
		}

		/// <summary>
		/// Blocks until the device answers, and a fault is thrown straight to the caller instead of
		/// being reported through an event.
		/// </summary>
		public void AddIPAddressFilter(IPAddressFilter IPAddressFilter)
		{
			base.Channel.AddIPAddressFilter(IPAddressFilter);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginAddIPAddressFilter(IPAddressFilter IPAddressFilter, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginAddIPAddressFilter(IPAddressFilter, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndAddIPAddressFilter(IAsyncResult result)
		{
			base.Channel.EndAddIPAddressFilter(result);
		}

		private IAsyncResult OnBeginAddIPAddressFilter(object[] inValues, AsyncCallback callback, object asyncState)
		{
			// Index 0 is the filter packed by AddIPAddressFilterAsync, cast back to its declared
			// type.
			IPAddressFilter iPAddressFilter = (IPAddressFilter)inValues[0];
			return BeginAddIPAddressFilter(iPAddressFilter, callback, asyncState);
		}

		/// <summary>
		/// No result to return, so null; calling End still completes the call and lets InvokeAsync
		/// capture a fault as Error.
		/// </summary>
		private object[] OnEndAddIPAddressFilter(IAsyncResult result)
		{
			EndAddIPAddressFilter(result);
			return null;
		}

		/// <summary>
		/// Raises AddIPAddressFilterCompleted only when a handler is attached; otherwise the
		/// outcome is discarded.
		/// </summary>
		private void OnAddIPAddressFilterCompleted(object state)
		{
			if (AddIPAddressFilterCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				AddIPAddressFilterCompleted(this, new AsyncCompletedEventArgs(invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void AddIPAddressFilterAsync(IPAddressFilter IPAddressFilter)
		{
			AddIPAddressFilterAsync(IPAddressFilter, null);
		}

		/// <summary>
		/// Follows the same pattern as SetIPAddressFilterAsync but with its own cached delegates
		/// and event. A completed add is therefore reported only through
		/// AddIPAddressFilterCompleted, even while a set is in flight.
		/// </summary>
		public void AddIPAddressFilterAsync(IPAddressFilter IPAddressFilter, object userState)
		{
			if (onBeginAddIPAddressFilterDelegate == null)
			{
				onBeginAddIPAddressFilterDelegate = OnBeginAddIPAddressFilter;
			}
			if (onEndAddIPAddressFilterDelegate == null)
			{
				onEndAddIPAddressFilterDelegate = OnEndAddIPAddressFilter;
			}
			if (onAddIPAddressFilterCompletedDelegate == null)
			{
				onAddIPAddressFilterCompletedDelegate = OnAddIPAddressFilterCompleted;
			}
			InvokeAsync(onBeginAddIPAddressFilterDelegate, new object[]
			{
				IPAddressFilter
			}, onEndAddIPAddressFilterDelegate, onAddIPAddressFilterCompletedDelegate, userState);
		}

		/// <summary>
		/// Synchronous remove, passing the filter to the channel unchanged.
		/// </summary>
		public void RemoveIPAddressFilter(IPAddressFilter IPAddressFilter)
		{
			base.Channel.RemoveIPAddressFilter(IPAddressFilter);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginRemoveIPAddressFilter(IPAddressFilter IPAddressFilter, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginRemoveIPAddressFilter(IPAddressFilter, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndRemoveIPAddressFilter(IAsyncResult result)
		{
			base.Channel.EndRemoveIPAddressFilter(result);
		}

		private IAsyncResult OnBeginRemoveIPAddressFilter(object[] inValues, AsyncCallback callback, object asyncState)
		{
			// Reads the filter from index 0 of the array packed by RemoveIPAddressFilterAsync.
			IPAddressFilter iPAddressFilter = (IPAddressFilter)inValues[0];
			return BeginRemoveIPAddressFilter(iPAddressFilter, callback, asyncState);
		}

		private object[] OnEndRemoveIPAddressFilter(IAsyncResult result)
		{
			EndRemoveIPAddressFilter(result);
			return null;
		}

		/// <summary>
		/// Forwards only Error, Cancelled and UserState, as there is no result; with no subscriber
		/// nothing is raised.
		/// </summary>
		private void OnRemoveIPAddressFilterCompleted(object state)
		{
			if (RemoveIPAddressFilterCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				RemoveIPAddressFilterCompleted(this, new AsyncCompletedEventArgs(invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void RemoveIPAddressFilterAsync(IPAddressFilter IPAddressFilter)
		{
			RemoveIPAddressFilterAsync(IPAddressFilter, null);
		}

		public void RemoveIPAddressFilterAsync(IPAddressFilter IPAddressFilter, object userState)
		{
			// Delegates are cached on first use, and the filter travels as the single element of
			// the argument array.
			if (onBeginRemoveIPAddressFilterDelegate == null)
			{
				onBeginRemoveIPAddressFilterDelegate = OnBeginRemoveIPAddressFilter;
			}
			if (onEndRemoveIPAddressFilterDelegate == null)
			{
				onEndRemoveIPAddressFilterDelegate = OnEndRemoveIPAddressFilter;
			}
			if (onRemoveIPAddressFilterCompletedDelegate == null)
			{
				onRemoveIPAddressFilterCompletedDelegate = OnRemoveIPAddressFilterCompleted;
			}
			InvokeAsync(onBeginRemoveIPAddressFilterDelegate, new object[]
			{
				IPAddressFilter
			}, onEndRemoveIPAddressFilterDelegate, onRemoveIPAddressFilterCompletedDelegate, userState);
		}

		/// <summary>
		/// The policy comes back directly as BinaryData, with no wrapping response object, unlike
		/// the certificate calls further down.
		/// </summary>
		public BinaryData GetAccessPolicy()
		{
			return base.Channel.GetAccessPolicy();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginGetAccessPolicy(AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetAccessPolicy(callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public BinaryData EndGetAccessPolicy(IAsyncResult result)
		{
			return base.Channel.EndGetAccessPolicy(result);
		}

		/// <summary>
		/// The access-policy read has no inputs, so inValues is ignored; this is why
		/// GetAccessPolicyAsync can pass null for it.
		/// </summary>
		private IAsyncResult OnBeginGetAccessPolicy(object[] inValues, AsyncCallback callback, object asyncState)
		{
			return BeginGetAccessPolicy(callback, asyncState);
		}

		/// <summary>
		/// Packs the single BinaryData result into a one-element array, which InvokeAsync hands to
		/// the completed handler as Results.
		/// </summary>
		private object[] OnEndGetAccessPolicy(IAsyncResult result)
		{
			BinaryData binaryData = EndGetAccessPolicy(result);
			return new object[]
			{
				binaryData
			};
		}

		/// <summary>
		/// Unlike the void operations, this also passes Results into
		/// GetAccessPolicyCompletedEventArgs, so a handler can get the policy from the event args.
		/// </summary>
		private void OnGetAccessPolicyCompleted(object state)
		{
			if (GetAccessPolicyCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				GetAccessPolicyCompleted(this, new GetAccessPolicyCompletedEventArgs(invokeAsyncCompletedEventArgs.Results, invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void GetAccessPolicyAsync()
		{
			GetAccessPolicyAsync(null);
		}

		public void GetAccessPolicyAsync(object userState)
		{
			if (onBeginGetAccessPolicyDelegate == null)
			{
				onBeginGetAccessPolicyDelegate = OnBeginGetAccessPolicy;
			}
			if (onEndGetAccessPolicyDelegate == null)
			{
				onEndGetAccessPolicyDelegate = OnEndGetAccessPolicy;
			}
			if (onGetAccessPolicyCompletedDelegate == null)
			{
				onGetAccessPolicyCompletedDelegate = OnGetAccessPolicyCompleted;
			}
			// null is passed as the argument array because OnBeginGetAccessPolicy never reads it.
			InvokeAsync(onBeginGetAccessPolicyDelegate, null, onEndGetAccessPolicyDelegate, onGetAccessPolicyCompletedDelegate, userState);
		}

		/// <summary>
		/// Sends the given policy file to the device and blocks until the call finishes.
		/// </summary>
		public void SetAccessPolicy(BinaryData PolicyFile)
		{
			base.Channel.SetAccessPolicy(PolicyFile);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginSetAccessPolicy(BinaryData PolicyFile, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginSetAccessPolicy(PolicyFile, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndSetAccessPolicy(IAsyncResult result)
		{
			base.Channel.EndSetAccessPolicy(result);
		}

		private IAsyncResult OnBeginSetAccessPolicy(object[] inValues, AsyncCallback callback, object asyncState)
		{
			// Index 0 is cast to BinaryData, so whatever SetAccessPolicyAsync packs there must be
			// of that type or the cast throws InvalidCastException.
			BinaryData binaryData = (BinaryData)inValues[0];
			return BeginSetAccessPolicy(binaryData, callback, asyncState);
		}

		private object[] OnEndSetAccessPolicy(IAsyncResult result)
		{
			EndSetAccessPolicy(result);
			return null;
		}

		/// <summary>
		/// Void operation, so only Error, Cancelled and UserState reach SetAccessPolicyCompleted,
		/// and only when a handler is attached.
		/// </summary>
		private void OnSetAccessPolicyCompleted(object state)
		{
			if (SetAccessPolicyCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				SetAccessPolicyCompleted(this, new AsyncCompletedEventArgs(invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void SetAccessPolicyAsync(BinaryData PolicyFile)
		{
			SetAccessPolicyAsync(PolicyFile, null);
		}

		/// <summary>
		/// Caches the three delegates on first use and packs PolicyFile alone at index 0 for
		/// OnBeginSetAccessPolicy.
		/// </summary>
		public void SetAccessPolicyAsync(BinaryData PolicyFile, object userState)
		{
			if (onBeginSetAccessPolicyDelegate == null)
			{
				onBeginSetAccessPolicyDelegate = OnBeginSetAccessPolicy;
			}
			if (onEndSetAccessPolicyDelegate == null)
			{
				onEndSetAccessPolicyDelegate = OnEndSetAccessPolicy;
			}
			if (onSetAccessPolicyCompletedDelegate == null)
			{
				onSetAccessPolicyCompletedDelegate = OnSetAccessPolicyCompleted;
			}
			InvokeAsync(onBeginSetAccessPolicyDelegate, new object[]
			{
				PolicyFile
			}, onEndSetAccessPolicyDelegate, onSetAccessPolicyCompletedDelegate, userState);
		}

		/// <summary>
		/// Explicit Device member that works with message objects. It is reachable only through a
		/// Device reference, which is why the public overloads cast this to Device; the two methods
		/// share a name, and the cast picks this one.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		CreateCertificateResponse Device.CreateCertificate(CreateCertificateRequest request)
		{
			return base.Channel.CreateCertificate(request);
		}

		/// <summary>
		/// Copies the four parameters into a CreateCertificateRequest, sends it through the
		/// explicit member, and returns only the NvtCertificate field of the response. Both
		/// validity dates are passed exactly as given.
		/// </summary>
		public Certificate CreateCertificate(string CertificateID, string Subject, DateTime ValidNotBefore, DateTime ValidNotAfter)
		{
			CreateCertificateRequest createCertificateRequest = new CreateCertificateRequest();
			createCertificateRequest.CertificateID = CertificateID;
			createCertificateRequest.Subject = Subject;
			createCertificateRequest.ValidNotBefore = ValidNotBefore;
			createCertificateRequest.ValidNotAfter = ValidNotAfter;
			return ((Device)this).CreateCertificate(createCertificateRequest).NvtCertificate;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		IAsyncResult Device.BeginCreateCertificate(CreateCertificateRequest request, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginCreateCertificate(request, callback, asyncState);
		}

		/// <summary>
		/// Builds the same request as CreateCertificate and starts it through the explicit Begin
		/// member. Pair it with the public EndCreateCertificate to get the Certificate, or with
		/// Device.EndCreateCertificate for the whole response.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginCreateCertificate(string CertificateID, string Subject, DateTime ValidNotBefore, DateTime ValidNotAfter, AsyncCallback callback, object asyncState)
		{
			CreateCertificateRequest createCertificateRequest = new CreateCertificateRequest();
			createCertificateRequest.CertificateID = CertificateID;
			createCertificateRequest.Subject = Subject;
			createCertificateRequest.ValidNotBefore = ValidNotBefore;
			createCertificateRequest.ValidNotAfter = ValidNotAfter;
			return ((Device)this).BeginCreateCertificate(createCertificateRequest, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		CreateCertificateResponse Device.EndCreateCertificate(IAsyncResult result)
		{
			return base.Channel.EndCreateCertificate(result);
		}

		/// <summary>
		/// Calls the explicit End through a cast and unwraps NvtCertificate, so the public
		/// Begin/End pair deals only in plain values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Certificate EndCreateCertificate(IAsyncResult result)
		{
			return ((Device)this).EndCreateCertificate(result).NvtCertificate;
		}

		/// <summary>
		/// Unpacks the four values in the order CreateCertificateAsync packed them. For example,
		/// the array {"a", "b", t1, t2} gives CertificateID "a", Subject "b", ValidNotBefore t1 and
		/// ValidNotAfter t2. Slots 2 and 3 are unboxed to DateTime, so a string in either slot
		/// throws InvalidCastException.
		/// </summary>
		private IAsyncResult OnBeginCreateCertificate(object[] inValues, AsyncCallback callback, object asyncState)
		{
			string text = (string)inValues[0];
			string text2 = (string)inValues[1];
			DateTime dateTime = (DateTime)inValues[2];
			DateTime dateTime2 = (DateTime)inValues[3];
			return BeginCreateCertificate(text, text2, dateTime, dateTime2, callback, asyncState);
		}

		/// <summary>
		/// The Certificate becomes element 0 of a one-element array, which reaches
		/// CreateCertificateCompletedEventArgs as Results.
		/// </summary>
		private object[] OnEndCreateCertificate(IAsyncResult result)
		{
			Certificate certificate = EndCreateCertificate(result);
			return new object[]
			{
				certificate
			};
		}

		/// <summary>
		/// Passes Results along with Error, Cancelled and UserState, so a handler can read the
		/// created certificate from the event args.
		/// </summary>
		private void OnCreateCertificateCompleted(object state)
		{
			if (CreateCertificateCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				CreateCertificateCompleted(this, new CreateCertificateCompletedEventArgs(invokeAsyncCompletedEventArgs.Results, invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void CreateCertificateAsync(string CertificateID, string Subject, DateTime ValidNotBefore, DateTime ValidNotAfter)
		{
			CreateCertificateAsync(CertificateID, Subject, ValidNotBefore, ValidNotAfter, null);
		}

		/// <summary>
		/// Packs the arguments in the fixed order CertificateID, Subject, ValidNotBefore,
		/// ValidNotAfter. The DateTime values are boxed here and unboxed again by
		/// OnBeginCreateCertificate, so any change to this order must be matched there.
		/// </summary>
		public void CreateCertificateAsync(string CertificateID, string Subject, DateTime ValidNotBefore, DateTime ValidNotAfter, object userState)
		{
			if (onBeginCreateCertificateDelegate == null)
			{
				onBeginCreateCertificateDelegate = OnBeginCreateCertificate;
			}
			if (onEndCreateCertificateDelegate == null)
			{
				onEndCreateCertificateDelegate = OnEndCreateCertificate;
			}
			if (onCreateCertificateCompletedDelegate == null)
			{
				onCreateCertificateCompletedDelegate = OnCreateCertificateCompleted;
			}
			InvokeAsync(onBeginCreateCertificateDelegate, new object[]
			{
				CertificateID,
				Subject,
				ValidNotBefore,
				ValidNotAfter
			}, onEndCreateCertificateDelegate, onCreateCertificateCompletedDelegate, userState);
		}

		/// <summary>
		/// Explicit message-level member that forwards the request to the channel and returns the
		/// full response.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetCertificatesResponse Device.GetCertificates(GetCertificatesRequest request)
		{
			return base.Channel.GetCertificates(request);
		}

		/// <summary>
		/// Sends a request with no fields set and returns the response's NvtCertificate array as it
		/// comes, without copying or checking it.
		/// </summary>
		public Certificate[] GetCertificates()
		{
			GetCertificatesRequest request = new GetCertificatesRequest();
			return ((Device)this).GetCertificates(request).NvtCertificate;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		IAsyncResult Device.BeginGetCertificates(GetCertificatesRequest request, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetCertificates(request, callback, asyncState);
		}

		/// <summary>
		/// Builds an empty request on each call, so nothing about a previous call carries over.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginGetCertificates(AsyncCallback callback, object asyncState)
		{
			GetCertificatesRequest request = new GetCertificatesRequest();
			return ((Device)this).BeginGetCertificates(request, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetCertificatesResponse Device.EndGetCertificates(IAsyncResult result)
		{
			return base.Channel.EndGetCertificates(result);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Certificate[] EndGetCertificates(IAsyncResult result)
		{
			return ((Device)this).EndGetCertificates(result).NvtCertificate;
		}

		/// <summary>
		/// inValues is ignored. GetCertificatesAsync passes null because the request has no
		/// parameters and is built inside BeginGetCertificates.
		/// </summary>
		private IAsyncResult OnBeginGetCertificates(object[] inValues, AsyncCallback callback, object asyncState)
		{
			return BeginGetCertificates(callback, asyncState);
		}

		/// <summary>
		/// The whole Certificate array becomes element 0 rather than being spread across the result
		/// array. Three certificates, for instance, still give a Results array of length one.
		/// </summary>
		private object[] OnEndGetCertificates(IAsyncResult result)
		{
			Certificate[] certificates = EndGetCertificates(result);
			return new object[]
			{
				certificates
			};
		}

		/// <summary>
		/// Raised only with a subscriber; Results carries the certificate array for
		/// GetCertificatesCompletedEventArgs.
		/// </summary>
		private void OnGetCertificatesCompleted(object state)
		{
			if (GetCertificatesCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				GetCertificatesCompleted(this, new GetCertificatesCompletedEventArgs(invokeAsyncCompletedEventArgs.Results, invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void GetCertificatesAsync()
		{
			GetCertificatesAsync(null);
		}

		public void GetCertificatesAsync(object userState)
		{
			if (onBeginGetCertificatesDelegate == null)
			{
				onBeginGetCertificatesDelegate = OnBeginGetCertificates;
			}
			if (onEndGetCertificatesDelegate == null)
			{
				onEndGetCertificatesDelegate = OnEndGetCertificates;
			}
			if (onGetCertificatesCompletedDelegate == null)
			{
				onGetCertificatesCompletedDelegate = OnGetCertificatesCompleted;
			}
			// No arguments to pack, so the argument array is null.
			InvokeAsync(onBeginGetCertificatesDelegate, null, onEndGetCertificatesDelegate, onGetCertificatesCompletedDelegate, userState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetCertificatesStatusResponse Device.GetCertificatesStatus(GetCertificatesStatusRequest request)
		{
			return base.Channel.GetCertificatesStatus(request);
		}

		/// <summary>
		/// Same request-and-unwrap pattern as GetCertificates, but returns the response's
		/// CertificateStatus array.
		/// </summary>
		public CertificateStatus[] GetCertificatesStatus()
		{
			GetCertificatesStatusRequest request = new GetCertificatesStatusRequest();
			return ((Device)this).GetCertificatesStatus(request).CertificateStatus;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		IAsyncResult Device.BeginGetCertificatesStatus(GetCertificatesStatusRequest request, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetCertificatesStatus(request, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginGetCertificatesStatus(AsyncCallback callback, object asyncState)
		{
			GetCertificatesStatusRequest request = new GetCertificatesStatusRequest();
			return ((Device)this).BeginGetCertificatesStatus(request, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetCertificatesStatusResponse Device.EndGetCertificatesStatus(IAsyncResult result)
		{
			return base.Channel.EndGetCertificatesStatus(result);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CertificateStatus[] EndGetCertificatesStatus(IAsyncResult result)
		{
			return ((Device)this).EndGetCertificatesStatus(result).CertificateStatus;
		}

		private IAsyncResult OnBeginGetCertificatesStatus(object[] inValues, AsyncCallback callback, object asyncState)
		{
			// Ignores inValues, since the request is created inside BeginGetCertificatesStatus.
			return BeginGetCertificatesStatus(callback, asyncState);
		}

		/// <summary>
		/// The status array is wrapped as the single element of Results, whatever its length.
		/// </summary>
		private object[] OnEndGetCertificatesStatus(IAsyncResult result)
		{
			CertificateStatus[] certificateStatus = EndGetCertificatesStatus(result);
			return new object[]
			{
				certificateStatus
			};
		}

		private void OnGetCertificatesStatusCompleted(object state)
		{
			if (GetCertificatesStatusCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				GetCertificatesStatusCompleted(this, new GetCertificatesStatusCompletedEventArgs(invokeAsyncCompletedEventArgs.Results, invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void GetCertificatesStatusAsync()
		{
			GetCertificatesStatusAsync(null);
		}

		/// <summary>
		/// Delegates are created once and reused; null stands in for the argument array because the
		/// operation takes no inputs.
		/// </summary>
		public void GetCertificatesStatusAsync(object userState)
		{
			if (onBeginGetCertificatesStatusDelegate == null)
			{
				onBeginGetCertificatesStatusDelegate = OnBeginGetCertificatesStatus;
			}
			if (onEndGetCertificatesStatusDelegate == null)
			{
				onEndGetCertificatesStatusDelegate = OnEndGetCertificatesStatus;
			}
			if (onGetCertificatesStatusCompletedDelegate == null)
			{
				onGetCertificatesStatusCompletedDelegate = OnGetCertificatesStatusCompleted;
			}
			InvokeAsync(onBeginGetCertificatesStatusDelegate, null, onEndGetCertificatesStatusDelegate, onGetCertificatesStatusCompletedDelegate, userState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		SetCertificatesStatusResponse Device.SetCertificatesStatus(SetCertificatesStatusRequest request)
		{
			return base.Channel.SetCertificatesStatus(request);
		}

		/// <summary>
		/// Wraps the caller's array in a request and sends it through the explicit member, then
		/// drops the returned response because there is nothing to give back.
		/// </summary>
		public void SetCertificatesStatus(CertificateStatus[] CertificateStatus)
		{
			SetCertificatesStatusRequest request = new SetCertificatesStatusRequest();
			request.CertificateStatus = CertificateStatus;
			((Device)this).SetCertificatesStatus(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		IAsyncResult Device.BeginSetCertificatesStatus(SetCertificatesStatusRequest request, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginSetCertificatesStatus(request, callback, asyncState);
		}

		/// <summary>
		/// Builds the same request as SetCertificatesStatus and starts it through the explicit
		/// Begin member.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginSetCertificatesStatus(CertificateStatus[] CertificateStatus, AsyncCallback callback, object asyncState)
		{
			SetCertificatesStatusRequest request = new SetCertificatesStatusRequest();
			request.CertificateStatus = CertificateStatus;
			return ((Device)this).BeginSetCertificatesStatus(request, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		SetCertificatesStatusResponse Device.EndSetCertificatesStatus(IAsyncResult result)
		{
			return base.Channel.EndSetCertificatesStatus(result);
		}

		/// <summary>
		/// Calls the explicit End only so the call completes and any fault is thrown; the response
		/// it returns is discarded.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndSetCertificatesStatus(IAsyncResult result)
		{
			((Device)this).EndSetCertificatesStatus(result);
		}

		/// <summary>
		/// The status array sits as one element at index 0, so a single CertificateStatus[] is read
		/// back whatever its length, an empty one included.
		/// </summary>
		private IAsyncResult OnBeginSetCertificatesStatus(object[] inValues, AsyncCallback callback, object asyncState)
		{
			CertificateStatus[] certificateStatus = (CertificateStatus[])inValues[0];
			return BeginSetCertificatesStatus(certificateStatus, callback, asyncState);
		}

		/// <summary>
		/// Returns null because the public End has no result to pass on.
		/// </summary>
		private object[] OnEndSetCertificatesStatus(IAsyncResult result)
		{
			EndSetCertificatesStatus(result);
			return null;
		}

		/// <summary>
		/// Void operation, so the event carries no Results; nothing is raised when there is no
		/// subscriber.
		/// </summary>
		private void OnSetCertificatesStatusCompleted(object state)
		{
			if (SetCertificatesStatusCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				SetCertificatesStatusCompleted(this, new AsyncCompletedEventArgs(invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		public void SetCertificatesStatusAsync(CertificateStatus[] CertificateStatus)
		{
			SetCertificatesStatusAsync(CertificateStatus, null);
		}

		/// <summary>
		/// The status array is the single element of a new object[], which keeps its contents out
		/// of the argument list itself and lets OnBeginSetCertificatesStatus take it whole from
		/// index 0.
		/// </summary>
		public void SetCertificatesStatusAsync(CertificateStatus[] CertificateStatus, object userState)
		{
			if (onBeginSetCertificatesStatusDelegate == null)
			{
				onBeginSetCertificatesStatusDelegate = OnBeginSetCertificatesStatus;
			}
			if (onEndSetCertificatesStatusDelegate == null)
			{
				onEndSetCertificatesStatusDelegate = OnEndSetCertificatesStatus;
			}
			if (onSetCertificatesStatusCompletedDelegate == null)
			{
				onSetCertificatesStatusCompletedDelegate = OnSetCertificatesStatusCompleted;
			}
			InvokeAsync(onBeginSetCertificatesStatusDelegate, new object[]
			{
				CertificateStatus
			}, onEndSetCertificatesStatusDelegate, onSetCertificatesStatusCompletedDelegate, userState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		DeleteCertificatesResponse Device.DeleteCertificates(DeleteCertificatesRequest request)
		{
			return base.Channel.DeleteCertificates(request);
		}

		/// <summary>
		/// Sends all the given IDs in one request and blocks until the service answers; the
		/// response object is not returned.
		/// </summary>
		public void DeleteCertificates(string[] CertificateID)
		{
			DeleteCertificatesRequest request = new DeleteCertificatesRequest();
			request.CertificateID = CertificateID;
			((Device)this).DeleteCertificates(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		IAsyncResult Device.BeginDeleteCertificates(DeleteCertificatesRequest request, AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginDeleteCertificates(request, callback, asyncState);
		}

		/// <summary>
		/// Wraps the ID array in a request and starts it through the explicit Begin member; finish
		/// it with EndDeleteCertificates.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IAsyncResult BeginDeleteCertificates(string[] CertificateID, AsyncCallback callback, object asyncState)
		{
			DeleteCertificatesRequest request = new DeleteCertificatesRequest();
			request.CertificateID = CertificateID;
			return ((Device)this).BeginDeleteCertificates(request, callback, asyncState);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		DeleteCertificatesResponse Device.EndDeleteCertificates(IAsyncResult result)
		{
			return base.Channel.EndDeleteCertificates(result);
		}

		/// <summary>
		/// Completes the call through the explicit End so faults surface here; the response is
		/// dropped.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndDeleteCertificates(IAsyncResult result)
		{
			((Device)this).EndDeleteCertificates(result);
		}

		private IAsyncResult OnBeginDeleteCertificates(object[] inValues, AsyncCallback callback, object asyncState)
		{
			// Expects the whole string[] of IDs as the single element at index 0 of inValues and
			// casts it back before starting the call.
			string[] certificateID = (string[])inValues[0];
			return BeginDeleteCertificates(certificateID, callback, asyncState);
		}

		private object[] OnEndDeleteCertificates(IAsyncResult result)
		{
			EndDeleteCertificates(result);
			return null;
		}

		/// <summary>
		/// Only Error, Cancelled and UserState are forwarded, since deletion returns nothing;
		/// without a handler the outcome is lost.
		/// </summary>
		private void OnDeleteCertificatesCompleted(object state)
		{
			if (DeleteCertificatesCompleted != null)
			{
				InvokeAsyncCompletedEventArgs invokeAsyncCompletedEventArgs = (InvokeAsyncCompletedEventArgs)state;
				DeleteCertificatesCompleted(this, new AsyncCompletedEventArgs(invokeAsyncCompletedEventArgs.Error, invokeAsyncCompletedEventArgs.Cancelled, invokeAsyncCompletedEventArgs.UserState));
			}
		}

		/// <summary>
		/// Starts the delete with a null user state, so UserState on DeleteCertificatesCompleted is
		/// null.
		/// </summary>
		public void DeleteCertificatesAsync(string[] CertificateID)
		{
			DeleteCertificatesAsync(CertificateID, null);
		}
	}
}
