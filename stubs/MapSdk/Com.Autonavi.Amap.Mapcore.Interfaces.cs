// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Autonavi.Amap.Mapcore.Interfaces): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;
using Com.Amap.Api.Maps.Model.Animation;

namespace Com.Autonavi.Amap.Mapcore.Interfaces
{
	public interface IArc : IJavaObject
	{
	}

	public interface IInfoWindowManager : IJavaObject
	{
		void SetInfoWindowAnimation(Animation p0, Animation.IAnimationListener p1);

		void SetInfoWindowAppearAnimation(Animation p0);

		void SetInfoWindowBackColor(int p0);

		void SetInfoWindowBackEnable(bool p0);

		void SetInfoWindowBackScale(float p0, float p1);

		void SetInfoWindowDisappearAnimation(Animation p0);

		void SetInfoWindowMovingAnimation(Animation p0);

		void StartAnimation();
	}

	public interface IUiSettings : IJavaObject
	{
	}
}
