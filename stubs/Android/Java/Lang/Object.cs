// Stand-in for Mono.Android's Java.Lang.Object: the base of every Java peer. No Java VM runs here, so a
// handle is just a number that maps back to its managed object (GetObject).
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		private static readonly Dictionary<IntPtr, WeakReference<Object>> mPeers = new Dictionary<IntPtr, WeakReference<Object>>();
		private static long mNextHandle;
		private static int mPruneAt = 1024;
		private IntPtr mHandle;

		public Object()
		{
			SetHandle(new IntPtr(Interlocked.Increment(ref mNextHandle)), JniHandleOwnership.DoNotTransfer);
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle(handle, transfer);
		}

		public IntPtr Handle => mHandle;

		public JniObjectReference PeerReference => new JniObjectReference(mHandle);

		/// <summary>
		/// Null here, while Mono.Android returns the members of the peer's Java class.
		/// </summary>
		public virtual JniPeerMembers JniPeerMembers => null;

		protected virtual IntPtr ThresholdClass => IntPtr.Zero;

		protected virtual Type ThresholdType => GetType();

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			lock (mPeers)
			{
				if (mHandle != IntPtr.Zero)
				{
					mPeers.Remove(mHandle);
				}
				mHandle = value;
				if (value != IntPtr.Zero)
				{
					mPeers[value] = new WeakReference<Object>(this);
					if (mPeers.Count > mPruneAt)
					{
						// Drop the entries of collected peers.
						foreach (var key in new List<IntPtr>(mPeers.Keys))
						{
							if (!mPeers[key].TryGetTarget(out _))
							{
								mPeers.Remove(key);
							}
						}
						mPruneAt = 2 * mPeers.Count + 1024;
					}
				}
			}
		}

		/// <summary>The managed peer registered for a handle, or null.</summary>
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			// An unregistered or collected handle gives null and transfer is ignored, unlike
			// Mono.Android, which wraps an unknown handle in a new peer.
			if (handle == IntPtr.Zero)
			{
				return null;
			}
			lock (mPeers)
			{
				Object peer;
				if (mPeers.TryGetValue(handle, out var weak) && weak.TryGetTarget(out peer))
				{
					return peer as T;
				}
			}
			return null;
		}

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T>(handle, transfer);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			SetHandle(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
		}
	}
}
