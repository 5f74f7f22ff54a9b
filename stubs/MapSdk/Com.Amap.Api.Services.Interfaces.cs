// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Interfaces): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;
using Com.Amap.Api.Services.Core;
using Com.Amap.Api.Services.Nearby;
using Com.Amap.Api.Services.Route;
using Com.Amap.Api.Services.Routepoisearch;
using Com.Amap.Api.Services.Share;

namespace Com.Amap.Api.Services.Interfaces
{
	public interface INearbySearch : IJavaObject
	{
		NearbySearchResult SearchNearbyInfo(NearbySearch.NearbyQuery p0);

		void AddNearbyListener(NearbySearch.INearbyListener p0);

		void ClearUserInfoAsyn();

		void Destroy();

		void RemoveNearbyListener(NearbySearch.INearbyListener p0);

		void SearchNearbyInfoAsyn(NearbySearch.NearbyQuery p0);

		void SetUserID(string p0);

		void StartUploadNearbyInfoAuto(IUploadInfoCallback p0, int p1);

		void StopUploadNearbyInfoAuto();

		void UploadNearbyInfoAsyn(UploadInfo p0);
	}

	public interface IRoutePOISearch : IJavaObject
	{
		RoutePOISearchResult SearchRoutePOI();

		void SearchRoutePOIAsyn();

		void SetRoutePOISearchListener(RoutePOISearch.IOnRoutePOISearchListener p0);

		RoutePOISearchQuery Query { get; set; }
	}

	public interface IRouteSearch : IJavaObject
	{
		BusRouteResult CalculateBusRoute(RouteSearch.BusRouteQuery p0);

		DriveRouteResult CalculateDriveRoute(RouteSearch.DriveRouteQuery p0);

		RideRouteResult CalculateRideRoute(RouteSearch.RideRouteQuery p0);

		TruckRouteRestult CalculateTruckRoute(RouteSearch.TruckRouteQuery p0);

		WalkRouteResult CalculateWalkRoute(RouteSearch.WalkRouteQuery p0);

		void CalculateBusRouteAsyn(RouteSearch.BusRouteQuery p0);

		void CalculateDriveRouteAsyn(RouteSearch.DriveRouteQuery p0);

		void CalculateRideRouteAsyn(RouteSearch.RideRouteQuery p0);

		void CalculateTruckRouteAsyn(RouteSearch.TruckRouteQuery p0);

		void CalculateWalkRouteAsyn(RouteSearch.WalkRouteQuery p0);

		void SetOnTruckRouteSearchListener(RouteSearch.IOnTruckRouteSearchListener p0);

		void SetRouteSearchListener(RouteSearch.IOnRouteSearchListener p0);
	}

	public interface IShareSearch : IJavaObject
	{
		string SearchBusRouteShareUrl(ShareSearch.ShareBusRouteQuery p0);

		string SearchDrivingRouteShareUrl(ShareSearch.ShareDrivingRouteQuery p0);

		string SearchLocationShareUrl(LatLonSharePoint p0);

		string SearchNaviShareUrl(ShareSearch.ShareNaviQuery p0);

		string SearchPoiShareUrl(PoiItem p0);

		string SearchWalkRouteShareUrl(ShareSearch.ShareWalkRouteQuery p0);

		void SearchBusRouteShareUrlAsyn(ShareSearch.ShareBusRouteQuery p0);

		void SearchDrivingRouteShareUrlAsyn(ShareSearch.ShareDrivingRouteQuery p0);

		void SearchLocationShareUrlAsyn(LatLonSharePoint p0);

		void SearchNaviShareUrlAsyn(ShareSearch.ShareNaviQuery p0);

		void SearchPoiShareUrlAsyn(PoiItem p0);

		void SearchWalkRouteShareUrlAsyn(ShareSearch.ShareWalkRouteQuery p0);

		void SetOnShareSearchListener(ShareSearch.IOnShareSearchListener p0);
	}
}
