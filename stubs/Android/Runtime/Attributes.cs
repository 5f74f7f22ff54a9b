// Stand-in for Mono.Android's Android.Runtime attributes ([Register], [GeneratedEnum]) and Java.Interop's [Export].
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public RegisterAttribute(string name, string signature, string connector)
		{
			Name = name;
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
		public int ApiSince { get; set; }
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	/// <summary>
	/// UpdateIdValues does nothing in this stub, while Xamarin.Android's finds the app's generated
	/// Resource class and calls its UpdateIdValues.
	/// </summary>
	public static class ResourceIdManager
	{
		/// <summary>Android fixes up library resource ids here; the app's ids are final already.</summary>
		public static void UpdateIdValues()
		{
		}
	}
}

namespace Java.Interop
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute()
		{
		}

		public ExportAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
