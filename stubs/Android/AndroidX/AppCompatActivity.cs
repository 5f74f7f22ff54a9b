// Stand-in for the AndroidX activity chain (AndroidX.Core/Activity/Fragment/AppCompat bindings) down to
// Android.App.Activity.
using System;
using Android.Runtime;

namespace AndroidX.Core.App
{
	public class ComponentActivity : Android.App.Activity
	{
		public ComponentActivity()
		{
		}

		protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}

namespace AndroidX.Activity
{
	public class ComponentActivity : AndroidX.Core.App.ComponentActivity
	{
		public ComponentActivity()
		{
		}

		protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}

namespace AndroidX.Fragment.App
{
	public class FragmentActivity : AndroidX.Activity.ComponentActivity
	{
		public FragmentActivity()
		{
		}

		protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}

namespace AndroidX.AppCompat.App
{
	/// <summary>
	/// Adds nothing to Activity here, unlike AndroidX, where FragmentActivity adds
	/// SupportFragmentManager and AppCompatActivity adds SupportActionBar.
	/// </summary>
	public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
	{
		public AppCompatActivity()
		{
		}

		protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
