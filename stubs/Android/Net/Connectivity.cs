// Stand-in for Mono.Android's Android.Net: Uri, and a ConnectivityManager for a phone on one validated
// Wi-Fi network (callbacks get OnAvailable on the main thread when registered).
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Net
{
	public enum NetCapability
	{
		Internet = 12,
		Validated = 16
	}

	public enum TransportType
	{
		Cellular = 0,
		Wifi = 1,
		Bluetooth = 2,
		Ethernet = 3
	}

	public abstract class Uri : Java.Lang.Object, IParcelable
	{
		public static Uri Parse(string uriString) => new StringUri(uriString);

		public static Uri FromParts(string scheme, string ssp, string fragment)
		{
			return new StringUri(scheme + ":" + ssp + (fragment == null ? string.Empty : "#" + fragment));
		}

		public int DescribeContents() => 0;

		/// <summary>
		/// Android writes the Uri into the parcel; this stub throws on every call instead.
		/// </summary>
		public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
		{
			throw new NotSupportedException("Parcel is not written in this host");
		}

		private sealed class StringUri : Uri
		{
			private readonly string mText;

			public StringUri(string text)
			{
				mText = text;
			}

			public override string ToString() => mText;
		}
	}

	public class Network : Java.Lang.Object
	{
		internal Network()
		{
		}
	}

	public sealed class NetworkCapabilities : Java.Lang.Object
	{
		private readonly HashSet<NetCapability> mCapabilities;
		private readonly TransportType mTransport;

		internal NetworkCapabilities(TransportType transport, params NetCapability[] capabilities)
		{
			mTransport = transport;
			mCapabilities = new HashSet<NetCapability>(capabilities);
		}

		public bool HasCapability(NetCapability capability) => mCapabilities.Contains(capability);

		public bool HasTransport(TransportType transportType) => mTransport == transportType;
	}

	public class NetworkInfo : Java.Lang.Object
	{
		internal NetworkInfo(bool connected)
		{
			IsConnected = connected;
		}

		public virtual bool IsConnected { get; }
	}

	public class NetworkRequest : Java.Lang.Object
	{
		internal NetworkRequest(IEnumerable<NetCapability> capabilities)
		{
			Capabilities = new List<NetCapability>(capabilities);
		}

		public IReadOnlyList<NetCapability> Capabilities { get; }

		public class Builder : Java.Lang.Object
		{
			private readonly List<NetCapability> mCapabilities = new List<NetCapability>();

			public Builder()
			{
			}

			public virtual Builder AddCapability(NetCapability capability)
			{
				mCapabilities.Add(capability);
				return this;
			}

			public virtual NetworkRequest Build() => new NetworkRequest(mCapabilities);
		}
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

		private readonly Network mWifi = new Network();
		private readonly NetworkCapabilities mWifiCapabilities = new NetworkCapabilities(TransportType.Wifi, NetCapability.Internet, NetCapability.Validated);
		private readonly List<NetworkCallback> mCallbacks = new List<NetworkCallback>();

		internal ConnectivityManager()
		{
		}

		/// <summary>
		/// Always a connected NetworkInfo, where Android gives the state of the active network, or
		/// null when there is none.
		/// </summary>
		public virtual NetworkInfo ActiveNetworkInfo => new NetworkInfo(true);

		public virtual Network[] GetAllNetworks() => new[] { mWifi };

		public virtual NetworkCapabilities GetNetworkCapabilities(Network network) => network == mWifi ? mWifiCapabilities : null;

		public virtual void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback)
		{
			mCallbacks.Add(networkCallback);
			foreach (var capability in request.Capabilities)
			{
				if (!mWifiCapabilities.HasCapability(capability))
				{
					return;
				}
			}
			// Android calls OnAvailable for every network that matches the request; here only the
			// one Wi-Fi network is posted, and only when it holds every requested capability.
			AndroidHost.MainQueue.Post(() => networkCallback.OnAvailable(mWifi));
		}

		public virtual void UnregisterNetworkCallback(NetworkCallback networkCallback)
		{
			if (!mCallbacks.Remove(networkCallback))
			{
				throw new Java.Lang.IllegalArgumentException("NetworkCallback was not registered");
			}
		}

		public class NetworkCallback : Java.Lang.Object
		{
			public NetworkCallback()
			{
			}

			public virtual void OnAvailable(Network network)
			{
			}

			public virtual void OnLost(Network network)
			{
			}
		}
	}
}
