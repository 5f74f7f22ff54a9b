// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Maps.Model.Particle): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Maps.Model.Particle
{
	public class ColorGenerate : Java.Lang.Object
	{
		protected ColorGenerate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class ParticleEmissionModule : Java.Lang.Object
	{
		protected ParticleEmissionModule(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class ParticleOverLifeModule : Java.Lang.Object
	{
		protected ParticleOverLifeModule(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class ParticleOverlayOptions : Java.Lang.Object
	{
		protected ParticleOverlayOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class ParticleShapeModule : Java.Lang.Object
	{
		protected ParticleShapeModule(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class VelocityGenerate : Java.Lang.Object
	{
		protected VelocityGenerate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
