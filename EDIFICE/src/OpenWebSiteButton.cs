/*
 * Builds a fixed 290 by 30 tappable compound control: a thin blue frame around a centred caption
 * with an arrow image, on a translucent background. Setting IsEnabled through this type dims the
 * children to 0.3 or restores them to 1, and touch handling dims everything to 0.7 while pressed
 * and restores full opacity on cancel or click. Url composes a help address from the current UI
 * culture, Module and the short name of Model, so those two properties must be set before Url is
 * read.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using System.Globalization;
using Xamarin.Forms;

namespace EDIFICE
{
    class OpenWebSiteButton : CasioCompoundControl
    {
        private const string URL_BASE = "https://help.example/wat/app/EDIFICE/";

        private static readonly string FONT_DESIGN = CasioLabel.HELVETICA_NEUE_REGULAR;
        private const double FONT_SIZE = 11;

        private const double MY_WIDTH = 290;
        private const double MY_HEIGHT = 30;

        private CasioShapeView mBoxFrame;
        private CasioLabel mLabel;
        private CasioImage mImage;

        internal string CaptionAutomationId
        {
            get { return mLabel.AutomationId; }
            set { mLabel.AutomationId = value; }
        }

        internal string Text
        {
            get { return mLabel.Text; }
            set { mLabel.Text = value; }
        }

        internal ImageSource Source
        {
            get { return mImage.Source; }
            set { mImage.Source = value; }
        }

        /// <summary>
        /// Because this hides rather than overrides the base member, only assignments made through
        /// an OpenWebSiteButton reference update the child opacity.
        /// </summary>
        internal new bool IsEnabled
        {
            get { return base.IsEnabled; }
            set
            {
                base.IsEnabled = value;
                CasioCompoundControl.SetOpacityChildren(this, value ? 1.0f : 0.3f);
            }
        }

        internal string Module { get; set; }

        internal CASIO_Lib.WatchConstants.WatchModel Model { get; set; }

        internal string Url
        {
            get
            {
                // ex: "index.html?lang=" + language + "&" + "module=setworldtime" + "&" + "modelname=" + model

                string language;

                // Two-Letter ISO Language Names
                string twoLetterIsoLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

                // Language & Country codes
                string name = CultureInfo.CurrentUICulture.Name;

                // Chinese culture names map to "cn-zh" for simplified and "tw-zh" for traditional;
                // any other name keeps its first two characters, so "ja-JP" gives "ja" and "en-US"
                // gives "en".
                switch (name)
                {
                    case "zh-Hans":
                    case "zh-CN":
                        language = "cn-zh";
                        break;

                    case "zh-Hant":
                    case "zh-TW":
                        language = "tw-zh";
                        break;

                    default:
                        language = name.Substring(0, 2);
                        break;
                }

                string modelName = CASIO_Lib.WatchUtils.GetShortModelName(Model);

                // For example, language "ja" with Module "m" and short name "n" produces
                // "?lang=ja&module=m&modelname=n" appended to URL_BASE.
                string urlParameter = string.Format("?lang={0}&module={1}&modelname={2}", language, Module, modelName);

                return URL_BASE + urlParameter;
            }
        }

        public OpenWebSiteButton()
        {
            mBoxFrame = new CasioShapeView()
            {
                Shape = CasioShapeView.ShapeType.Rectangle,
                BorderWidth = 0.5f,
                Color = Color.FromHex("#3874E7")
            };
            // SizeProportional bounds of (0, 0, 1, 1) make the frame cover the whole control.
            AbsoluteLayout.SetLayoutFlags(mBoxFrame, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(mBoxFrame, new Rectangle(0, 0, 1, 1));

            mLabel = new CasioLabel()
            {
                VerticalOptions = LayoutOptions.Center,
                DesignFont = FONT_DESIGN,
                FontSize = FONT_SIZE,
                Text = Resx.AppResources.guide_see_detailed_guide
            };

            mImage = new CasioImage()
            {
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 10,
                HeightRequest = 13,
                Source = "cmn_arrow_guide_prev"
            };

            var stackLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                Children = 
                {
                    mLabel,
                    mImage
                }
            };
            // Proportional position (0.5, 0.5) with automatic size centres the caption and arrow
            // within the 290 by 30 area.
            AbsoluteLayout.SetLayoutFlags(stackLayout, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(stackLayout, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            WidthRequest = MY_WIDTH;
            HeightRequest = MY_HEIGHT;
            BackgroundColor = Color.FromHex("#33676E75");
            Children.Add(mBoxFrame);
            Children.Add(stackLayout);

            var theme = Application.Current as CASIO_UI_Kit.ICasioUIKit;
            if (theme != null)
            {
                var catheme = theme.GetTheme();
            }
        }

        /// <summary>
        /// Dimming is applied before the base handler runs, while OnCancel and OnClicked run the
        /// base handler first and then restore full opacity.
        /// </summary>
        public override void OnDown()
        {
            Opacity = 0.7;
            CasioCompoundControl.SetOpacityChildren(this, 0.7f);
            base.OnDown();
        }
        public override void OnCancel()
        {
            base.OnCancel();
            Opacity = 1;
            CasioCompoundControl.SetOpacityChildren(this, 1);
        }
        public override void OnClicked()
        {
            base.OnClicked();
            Opacity = 1;
            CasioCompoundControl.SetOpacityChildren(this, 1);
        }
    }
}
