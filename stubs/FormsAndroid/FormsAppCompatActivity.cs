// Stand-in for FormsAppCompatActivity of Xamarin.Forms.Platform.Android: the activity that hosts a Forms Application.
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : AppCompatActivity
	{
		private Application mApplication;
		private PlatformRenderer mLayout;
		private bool mPageShown;

		protected FormsAppCompatActivity()
		{
		}

		public static int TabLayoutResource { get; set; }

		public static int ToolbarResource { get; set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			mLayout = new PlatformRenderer(this);
			((ViewGroup)FindViewById(global::Android.Resource.Id.Content)).AddView(mLayout);
		}

		/// <summary>
		/// Keeps the app and starts it. The main page appears once the activity is resumed, and a
		/// later main page replaces it.
		/// </summary>
		protected void LoadApplication(Application application)
		{
			mApplication = application;
			PopupManager.Subscribe(this);
			mApplication.PropertyChanging += OnApplicationPropertyChanging;
			mApplication.PropertyChanged += OnApplicationPropertyChanged;
			SetPage(mApplication.MainPage);
			mApplication.SendStart();
		}

		/// <summary>
		/// What the page renderers do: every element of the page gets its platform (so layout
		/// and alerts run) and the page fills the screen.
		/// </summary>
		private void SetPage(Page page)
		{
			if (page == null)
			{
				return;
			}
			EnablePlatform(page);
			page.DescendantAdded += OnDescendantAdded;
			Size screen = Device.Info.ScaledScreenSize;
			page.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
		}

		private static void OnDescendantAdded(object sender, ElementEventArgs e)
		{
			EnablePlatform(e.Element);
		}

		private static void EnablePlatform(Element element)
		{
			foreach (Element e in new[] { element }.Concat(((IElementController)element).Descendants()))
			{
				if (e is VisualElement visual)
				{
					visual.IsPlatformEnabled = true;
				}
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			if (mApplication?.MainPage != null && !mPageShown)
			{
				mPageShown = true;
				mApplication.MainPage.SendAppearing();
			}
		}

		protected override void OnDestroy()
		{
			PopupManager.Unsubscribe(this);
			base.OnDestroy();
		}

		/// <summary>Back goes to the Forms main page first; if it does not take it, the activity does.</summary>
		public override void OnBackPressed()
		{
			if (mApplication?.MainPage != null && mApplication.MainPage.SendBackButtonPressed())
			{
				return;
			}
			base.OnBackPressed();
		}

		private void OnApplicationPropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage) && mApplication.MainPage != null)
			{
				mApplication.MainPage.DescendantAdded -= OnDescendantAdded;
				if (mPageShown)
				{
					mApplication.MainPage.SendDisappearing();
				}
			}
		}

		private void OnApplicationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
			{
				SetPage(mApplication.MainPage);
				if (mPageShown)
				{
					mApplication.MainPage?.SendAppearing();
				}
			}
		}

		/// <summary>The view that holds the Forms pages inside the activity's content frame.</summary>
		private class PlatformRenderer : ViewGroup
		{
			public PlatformRenderer(Context context) : base(context)
			{
			}
		}
	}
}
