// Stand-in for Java.Interop's JniPeerMembers (what generated bindings call into). No Java VM runs in
// this host, so a call through it fails with NotSupportedException.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
	/// <summary>
	/// Only bool, int, long, float, double and IntPtr constructors exist here; Java.Interop also
	/// takes the other JNI primitive types.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[FieldOffset(0)] private bool z;
		[FieldOffset(0)] private int i;
		[FieldOffset(0)] private long j;
		[FieldOffset(0)] private float f;
		[FieldOffset(0)] private double d;
		[FieldOffset(0)] private IntPtr l;

		public JniArgumentValue(bool value) : this() { z = value; }
		public JniArgumentValue(int value) : this() { i = value; }
		public JniArgumentValue(long value) : this() { j = value; }
		public JniArgumentValue(float value) : this() { f = value; }
		public JniArgumentValue(double value) : this() { d = value; }
		public JniArgumentValue(IntPtr value) : this() { l = value; }
	}

	public sealed class JniType
	{
		public JniType(string name)
		{
			Name = name;
		}

		public string Name { get; }

		/// <summary>
		/// Always an invalid zero reference, unlike Java.Interop, where this refers to the loaded
		/// Java class.
		/// </summary>
		public JniObjectReference PeerReference => default(JniObjectReference);
	}

	public unsafe class JniPeerMembers
	{
		public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType(jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods(this);
			InstanceFields = new JniInstanceFields(this);
			StaticMethods = new JniStaticMethods(this);
			StaticFields = new JniStaticFields(this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniInstanceFields InstanceFields { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		internal System.Exception NoVm(string member)
		{
			return new NotSupportedException("No Java VM in this host: " + JniPeerTypeName + "." + member);
		}

		public sealed class JniInstanceMethods
		{
			private readonly JniPeerMembers mMembers;

			internal JniInstanceMethods(JniPeerMembers members) { mMembers = members; }

			/// <summary>
			/// Even construction throws, so a binding type whose constructor goes through these
			/// members cannot be created here, unlike Mono.Android, which creates the Java
			/// instance.
			/// </summary>
			public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => throw mMembers.NoVm("<init>" + constructorSignature);
			public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm("<init>" + constructorSignature);
			public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
		}

		public sealed class JniInstanceFields
		{
			private readonly JniPeerMembers mMembers;

			internal JniInstanceFields(JniPeerMembers members) { mMembers = members; }

			public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => throw mMembers.NoVm(encodedMember);
			public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => throw mMembers.NoVm(encodedMember);
			public int GetInt32Value(string encodedMember, IJavaPeerable self) => throw mMembers.NoVm(encodedMember);
			public long GetInt64Value(string encodedMember, IJavaPeerable self) => throw mMembers.NoVm(encodedMember);
			public float GetSingleValue(string encodedMember, IJavaPeerable self) => throw mMembers.NoVm(encodedMember);
			public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => throw mMembers.NoVm(encodedMember);
			public void SetValue(string encodedMember, IJavaPeerable self, bool value) => throw mMembers.NoVm(encodedMember);
			public void SetValue(string encodedMember, IJavaPeerable self, int value) => throw mMembers.NoVm(encodedMember);
			public void SetValue(string encodedMember, IJavaPeerable self, long value) => throw mMembers.NoVm(encodedMember);
			public void SetValue(string encodedMember, IJavaPeerable self, float value) => throw mMembers.NoVm(encodedMember);
		}

		public sealed class JniStaticMethods
		{
			private readonly JniPeerMembers mMembers;

			internal JniStaticMethods(JniPeerMembers members) { mMembers = members; }

			public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
			public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => throw mMembers.NoVm(encodedMember);
		}

		public sealed class JniStaticFields
		{
			private readonly JniPeerMembers mMembers;

			internal JniStaticFields(JniPeerMembers members) { mMembers = members; }

			public JniObjectReference GetObjectValue(string encodedMember) => throw mMembers.NoVm(encodedMember);
		}
	}
}
