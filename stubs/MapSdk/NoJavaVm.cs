// Stand-in helper for the map SDK binding: a call that would go into Java fails, as no Java VM runs here.
using System;

namespace Com.Amap.Api
{
	internal static class NoJavaVm
	{
		public static Exception Call(string member) => new NotSupportedException("No Java VM in this host: " + member);
	}
}
