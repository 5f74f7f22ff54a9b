/*
 * Starts the application. The constructor sets the locale, keeps a fallback theme, shows the
 * AppModel's navigation page without a navigation bar, creates the world-time selected-marker
 * image and logs the construction. The static Model and WorldtimeSelectedMarkerFilepath share that
 * state with the rest of the app. UpdateScreenType needs __ScreenWidth and __ScreenHeight set
 * first.
 */
using System;
using CasioEventLogger;
using CASIO_UI_Kit;
using EDIFICE;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace EDIFICE
{
	public class App : Application, ICasioUIKit
	{
		public static double __ScreenWidth { get; set; }
			
		public static double __ScreenHeight { get; set; }
		
		private static string GenericWorldtimeSelectedMarkerFilepath;

		public enum AppScreenType
		{
			ScreenType16_9,
			ScreenType4_3,
		};

		public static string WorldtimeSelectedMarkerFilepath { get { App app = (App) Application.Current; return GenericWorldtimeSelectedMarkerFilepath; } } 

		public static AppScreenType ScreenType { get; set; }
		public static bool ProcessDigitalAttentionNextConnected { get; set; }

		private AppModel mModel;
		private ICasioTheme mTheme;


		/// <summary>
		/// Null when no Application exists yet.
		/// </summary>
		public static AppModel Model { 
			get { 
				App app = (App) Application.Current; 
				return app != null ? app.mModel : null; 
			} 
		}

		public App()
		{
			DependencyService.Get<ILocalize>().SetLocale();
			mTheme = new AppTheme();

			mModel = new AppModel(null);
			NavigationPage.SetHasNavigationBar(mModel.Navigation, false);
			MainPage = mModel.Navigation;

			PrepareWorldtimeSelectedMarker();

			CasioEventLog logEntry = 
				new CasioEventLog { Source = "EDIFICE App", Target = "none" };
			logEntry.Info["act"] = "ctor.";
			CasioEventLoggerUtil.GetLogger().AddEventLog(logEntry);
		}

		protected override void OnStart()
		{

		}

		protected override void OnSleep()
		{
	
		}

		protected override void OnResume()
		{
		
		}

		public ICasioTheme GetTheme()
		{
			ICasioTheme currentTheme = null;

			if (mModel != null) {
				currentTheme = mModel.AppTheme();
			}

			// Prefers the model's theme and falls back to the one built in the constructor.
			return currentTheme == null ? mTheme: currentTheme;
		}

		public CasioContentPage CreateInstance(string aClassName)
		{
			var myType = Type.GetType(aClassName);

			// The name must be one that Type.GetType can resolve, and the type must derive from
			// CasioContentPage.
			return (CasioContentPage) Activator.CreateInstance(myType);
		}

		public static void UpdateScreenType()
		{
			// A height/width ratio above 1.5 means 16:9: 1920/1080 ≈ 1.78 gives 16:9, and 1024/768
			// ≈ 1.33 gives 4:3. A zero width with a nonzero height gives infinity (16:9), and both
			// zero give NaN (4:3).
			ScreenType = __ScreenHeight / __ScreenWidth > 1.5 ? AppScreenType.ScreenType16_9 : AppScreenType.ScreenType4_3;
		}

		private static void PrepareWorldtimeSelectedMarker()
		{
			IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
			Task<string> task = dependencyUtils.CreateWorldTimeMapSelectedMarker("wt_selected_marker.png", "cmn_figure_map_select", null, null);
			// Waits for the task here, so the path is stored before the constructor returns.
			GenericWorldtimeSelectedMarkerFilepath = task.Result;
		} 
	}
}
