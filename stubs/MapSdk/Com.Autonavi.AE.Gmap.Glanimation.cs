// Stand-in for the map SDK's com.autonavi.ae.gmap.glanimation and .glaction packages, which 003 imports
// (GLOverlay.cs) but does not use.
namespace Com.Autonavi.AE.Gmap.Glanimation
{
	internal sealed class AbstractAdglAnimation
	{
	}
}

namespace Com.Autonavi.AE.Gmap.Glaction
{
	internal sealed class BaseAction
	{
	}
}
