// Stand-in for Mono.Android's Android.Runtime.JNIEnv, JValue, JNINativeWrapper, JavaList,
// InputStreamAdapter and XAPeerMembers: the old JNI surface generated bindings call. No Java VM runs in
// this host, so every JNI call fails with NotSupportedException.
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Java.Interop;

namespace Android.Runtime
{
	[StructLayout(LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset(0)] private bool z;
		[FieldOffset(0)] private int i;
		[FieldOffset(0)] private long j;
		[FieldOffset(0)] private float f;
		[FieldOffset(0)] private double d;
		[FieldOffset(0)] private IntPtr l;

		public JValue(bool value) : this() { z = value; }
		public JValue(int value) : this() { i = value; }
		public JValue(long value) : this() { j = value; }
		public JValue(float value) : this() { f = value; }
		public JValue(double value) : this() { d = value; }
		public JValue(IntPtr value) : this() { l = value; }
	}

	public static unsafe class JNIEnv
	{
		private static System.Exception NoVm(string call) => new NotSupportedException("No Java VM in this host: JNIEnv." + call);

		public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] constructorParameters) => throw NoVm(nameof(StartCreateInstance));
		public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] constructorParameters) => throw NoVm(nameof(FinishCreateInstance));
		public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => throw NoVm(nameof(GetMethodID));
		public static IntPtr GetObjectClass(IntPtr jobject) => throw NoVm(nameof(GetObjectClass));
		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => throw NoVm(nameof(IsInstanceOf));
		public static IntPtr NewGlobalRef(IntPtr jobject) => throw NoVm(nameof(NewGlobalRef));
		public static void DeleteGlobalRef(IntPtr jobject) => throw NoVm(nameof(DeleteGlobalRef));
		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm(nameof(CallVoidMethod));
		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallVoidMethod));
		public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm(nameof(CallObjectMethod));
		public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallObjectMethod));
		public static string GetClassNameFromInstance(IntPtr jobject) => throw NoVm(nameof(GetClassNameFromInstance));
		public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => throw NoVm(nameof(GetArray));
		public static IntPtr NewArray<T>(T[] array) => throw NoVm(nameof(NewArray));

		/// <summary>A local reference to release; with no VM there is nothing to release.</summary>
		public static void DeleteLocalRef(IntPtr jobject)
		{
		}

		/// <summary>The handle of a managed peer (no JNI reference is taken).</summary>
		public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

		/// <summary>
		/// Android makes a Java string and returns a local reference to it; here the handle is that
		/// of a new managed Java.Lang.String peer.
		/// </summary>
		public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : new Java.Lang.String(text).Handle;

		public static string GetString(IntPtr value, JniHandleOwnership transfer) => Java.Lang.Object.GetObject<Java.Lang.String>(value, transfer)?.ToString();
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Returned unchanged; Mono.Android wraps the delegate so that a managed exception is
		/// passed on to Java instead of escaping into native code.
		/// </summary>
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public static class InputStreamAdapter
	{
		public static IntPtr ToLocalJniHandle(Stream value) => value == null ? IntPtr.Zero : throw new NotSupportedException("No Java VM in this host: InputStreamAdapter");
	}

	public class JavaList : Java.Lang.Object
	{
	}

	public class JavaList<T> : JavaList, IList<T>
	{
		/// <summary>
		/// Items stay in this managed list; Mono.Android's JavaList keeps them in a Java ArrayList
		/// behind its handle.
		/// </summary>
		private readonly List<T> mItems = new List<T>();

		public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => GetObject<JavaList<T>>(handle, transfer);

		public static IntPtr ToLocalJniHandle(IList<T> list)
		{
			if (list == null)
			{
				return IntPtr.Zero;
			}
			var javaList = list as JavaList<T> ?? new JavaList<T>();
			if (!ReferenceEquals(javaList, list))
			{
				javaList.mItems.AddRange(list);
			}
			return javaList.Handle;
		}

		public T this[int index] { get => mItems[index]; set => mItems[index] = value; }
		public int Count => mItems.Count;
		public bool IsReadOnly => false;
		public void Add(T item) => mItems.Add(item);
		public void Clear() => mItems.Clear();
		public bool Contains(T item) => mItems.Contains(item);
		public void CopyTo(T[] array, int arrayIndex) => mItems.CopyTo(array, arrayIndex);
		public IEnumerator<T> GetEnumerator() => mItems.GetEnumerator();
		public int IndexOf(T item) => mItems.IndexOf(item);
		public void Insert(int index, T item) => mItems.Insert(index, item);
		public bool Remove(T item) => mItems.Remove(item);
		public void RemoveAt(int index) => mItems.RemoveAt(index);
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
		{
		}
	}

	public static class Extensions
	{
		/// <summary>The instance as TResult (a Java cast; without a VM only the managed type can answer).</summary>
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null)
			{
				return null;
			}
			return instance as TResult ?? throw new InvalidCastException("Unable to convert instance of type '" + instance.GetType().FullName + "' to type '" + typeof(TResult).FullName + "'.");
		}
	}
}

namespace Java.Interop
{
	public static class EventHelper
	{
		public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
			TImplementor impl = null;
			if (implementor == null || (impl = implementor.Target as TImplementor) == null)
			{
				impl = creator();
				implementor = new WeakReference(impl, true);
				setListener(impl);
			}
			add(impl);
		}

		public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var impl = implementor?.Target as TImplementor;
			if (impl == null)
			{
				return;
			}
			remove(impl);
			if (empty(impl))
			{
				unsetListener(default(TInterface));
				impl.Dispose();
				implementor = null;
			}
		}
	}
}
