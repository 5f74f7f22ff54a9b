// Stand-in for the ResourcesProvider of Xamarin.Forms.Platform.Android: the system text styles.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal class ResourcesProvider : ISystemResourcesProvider
	{
		private ResourceDictionary mDictionary;

		public IResourceDictionary GetSystemResources()
		{
			if (mDictionary == null)
			{
				// These fixed sizes, setting only the font size, stand in for the library's
				// styles, which take their values from the Android theme's text appearances.
				mDictionary = new ResourceDictionary
				{
					[Device.Styles.BodyStyleKey] = TextStyle(14),
					[Device.Styles.TitleStyleKey] = TextStyle(20),
					[Device.Styles.SubtitleStyleKey] = TextStyle(16),
					[Device.Styles.CaptionStyleKey] = TextStyle(12),
					[Device.Styles.ListItemTextStyleKey] = TextStyle(16),
					[Device.Styles.ListItemDetailTextStyleKey] = TextStyle(14),
				};
			}
			return mDictionary;
		}

		private static Style TextStyle(double fontSize)
		{
			var style = new Style(typeof(Label));
			style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
			return style;
		}
	}
}
