// Stand-in for Mono.Android's Java.Lang.Enum: the base of Java enum classes (a name and an ordinal).
using System;
using Android.Runtime;

namespace Java.Lang
{
	public abstract class Enum : Object
	{
		private readonly string mName;
		private readonly int mOrdinal;

		protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected Enum(string name, int ordinal)
		{
			mName = name;
			mOrdinal = ordinal;
		}

		public string Name() => mName;

		public int Ordinal() => mOrdinal;

		public override string ToString() => mName;
	}
}
