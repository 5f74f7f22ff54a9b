// Stand-in for Mono.Android's Android.Locations: a LocationManager with GPS and network providers, on
// while the phone's location switch is (AndroidHost.LocationSwitch), and no fix yet (a single-update
// request waits until RemoveUpdates).
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
	public enum Accuracy
	{
		NoRequirement = 0,
		Fine = 1,
		Coarse = 2
	}

	public enum Power
	{
		NoRequirement = 0,
		Low = 1,
		Medium = 2,
		High = 3
	}

	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}

	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
			Provider = provider;
		}

		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public class Criteria : Java.Lang.Object
	{
		public Criteria()
		{
		}

		public virtual Accuracy Accuracy { get; set; }
		public virtual Power PowerRequirement { get; set; }
		public virtual bool AltitudeRequired { get; set; }
		public virtual bool BearingRequired { get; set; }
		public virtual bool SpeedRequired { get; set; }
		public virtual bool CostAllowed { get; set; }
	}

	public interface ILocationListener : IJavaObject
	{
		void OnLocationChanged(Location location);

		void OnProviderDisabled(string provider);

		void OnProviderEnabled(string provider);

		void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		/// <summary>Broadcast when the providers are switched on or off.</summary>
		public const string ProvidersChangedAction = "android.location.PROVIDERS_CHANGED";

		/// <summary>The phone's location switch.</summary>
		internal static bool SwitchedOn { get; set; } = true;

		private readonly List<(string provider, ILocationListener listener)> mRequests = new List<(string, ILocationListener)>();

		internal LocationManager()
		{
		}

		public virtual bool IsLocationEnabled => SwitchedOn;

		public virtual bool IsProviderEnabled(string provider) => SwitchedOn && (provider == GpsProvider || provider == NetworkProvider);

		public virtual IList<string> GetProviders(bool enabledOnly) => enabledOnly && !SwitchedOn ? new List<string>() : new List<string> { GpsProvider, NetworkProvider };

		/// <summary>GPS for fine accuracy, the network provider otherwise.</summary>
		public virtual string GetBestProvider(Criteria criteria, bool enabledOnly)
		{
			return criteria.Accuracy == Accuracy.Fine ? GpsProvider : NetworkProvider;
		}

		/// <summary>The pending single-update requests (provider, listener), for the host to answer with a fix.</summary>
		public IReadOnlyList<(string provider, ILocationListener listener)> Requests => mRequests;

		public virtual void RequestSingleUpdate(string provider, ILocationListener listener, Looper looper)
		{
			mRequests.Add((provider, listener));
		}

		public virtual void RemoveUpdates(ILocationListener listener)
		{
			mRequests.RemoveAll(r => r.listener == listener);
		}
	}
}
