/*
 * Wraps a numeric text entry over a rounded dark rectangle in an absolute layout, and re-raises
 * the entry's text-change and unfocus events with this wrapper as sender. The constructor measures
 * the entry's natural height. If that is taller than the requested box, the background is pushed
 * down by the font descent plus one and the entry sits at the top. Otherwise both start at the top
 * and the entry is centred vertically. Decent then reports how far the entry hangs below the
 * background.
 */
using System;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class StopwatchLogBackedEntry : AbsoluteLayout
    {
        private CasioShapeView mBackground;
        private CasioEntry mTheEntry;
        /// <summary>
        /// Font descent plus one when the measured entry is taller than the box, otherwise zero;
        /// set once in the constructor and read by Decent.
        /// </summary>
        private double mDecent;
        /// <summary>
        /// xamarinの問題で、CasioEntryを継承しているインスタンスが上手く取り外しできない時があるので
        /// 事前にイベントをバインドしています
        /// </summary>
        internal event EventHandler<TextChangedEventArgs> TextChanged;
        internal event EventHandler<FocusEventArgs> Unfocused;
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        internal String Text {
            get => mTheEntry.Text;
            set => mTheEntry.Text = value;
        }
        internal double Decent {
            get {
                // Example: entry height 40, background height 30 and mDecent 6 give 40 - 30 - 6 =
                // 4, the part of the entry below the background's bottom edge; when the entry is
                // not taller, the result is 0.
                if (mTheEntry.Height > mBackground.Height)
                {
                    return mTheEntry.Height - mBackground.Height - mDecent;
                }
                return 0;
            }
        }

        public StopwatchLogBackedEntry(double aEntryWidth, double aEntryHeight)
        {
            //初期化
            mBackground = new CasioShapeView{
                Shape = CasioShapeView.ShapeType.Rectangle,
                WidthRequest = aEntryWidth,
                HeightRequest = aEntryHeight,
                BorderWidth = 0,
                CornerRadius = 5,
                BackgroundColor = Color.FromHex("#373A3F")
            };
            mTheEntry = new CasioEntry(){
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "Helvetica Neue Regular",
                FontSize = 26,
                RegexPattern = "^\\d{0,3}[,.]?\\d{0,3}$",
            };
            //textChange
            mTheEntry.TextChanged += TheEntry_TextChanged;
            mTheEntry.Unfocused += TheEntry_Unfocused;

            //EntryのHeightを計算
            var lEntryHeight_Auto = mUtil.GetEntryHeight(mTheEntry);
            //枠より高くなったらマージンを入れる処理です
            if (lEntryHeight_Auto > aEntryHeight)
            {
                mDecent = mUtil.GetFontMetricsDescent(
                        CasioLabel.HELVETICA_NEUE_REGULAR, mTheEntry.FontSize
                    ) + 1;
                // Width 1 with WidthProportional spans the full layout width; AutoSize height
                // keeps the background's HeightRequest.
                SetLayoutFlags(mBackground, AbsoluteLayoutFlags.WidthProportional);
                SetLayoutBounds(mBackground, new Rectangle(
                    x: 0,
                    y: mDecent,
                    width: 1,
                    height: AutoSize));
                SetLayoutFlags(mTheEntry, AbsoluteLayoutFlags.WidthProportional);
                SetLayoutBounds(mTheEntry, new Rectangle(
                    x: 0,
                    y: 0,
                    width: 1,
                    height: AutoSize));
            }
            else
            {
                //とりあえずマージン0
                mDecent = 0;
                SetLayoutFlags(mBackground, AbsoluteLayoutFlags.WidthProportional);
                SetLayoutBounds(mBackground, new Rectangle(
                    x: 0,
                    y: 0,
                    width: 1,
                    height: AutoSize));
                // YProportional with y 0.5 centres the entry vertically in the layout.
                SetLayoutFlags(mTheEntry, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(mTheEntry, new Rectangle(
                    x: 0,
                    y: 0.5,
                    width: 1,
                    height: AutoSize));
            }

            // Only the width is fixed here; the height follows the children.
            WidthRequest = aEntryWidth;
            // The background is added first so that it draws behind the entry.
            Children.Add(mBackground);
            Children.Add(mTheEntry);
        }

        internal void Unfocus()
        {
            mTheEntry.Unfocus();
        }
        private void TheEntry_TextChanged(object aSender, TextChangedEventArgs aArg)
        {
            // Sends this wrapper as the sender, so subscribers never attach to the inner entry.
            TextChanged?.Invoke(this, aArg);
        }
        private void TheEntry_Unfocused(object sender, FocusEventArgs aArg)
        {
            Unfocused?.Invoke(this, aArg);
        }
    }
}
