/*
 * Implements the shared-code IDependencyUtils service for Android and registers it through the
 * Xamarin.Forms Dependency attribute, so cross-platform code reaches it through DependencyService.
 * Text measurement converts dp sizes to pixels with the display density, measures with Paint,
 * StaticLayout or an off-screen TextView or EditText, and divides the result back to dp.
 * GetHeight2 depends on UpdateProperty, FitText and UpdateMultilineEllipsize running in that order
 * on one TextView. The other members read bundled text and HTML assets, compose, crop or capture
 * bitmaps into the private drawing_cache directory inside Task.Run, open system settings, pickers
 * and share sheets, check runtime permissions, and build a plain-text diagnostic report. The only
 * mutable state is two pending callbacks, the music-picker callback and the event-log export
 * callback, and each is cleared after it fires.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Locations;
using LocationManager = Android.Locations.LocationManager;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using CasioEventLogger;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using Crashlytics;
using EDIFICE.Resx;
using Fabric;
using Java.IO;
using Java.Lang;
using Java.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FileMode = System.IO.FileMode;
using Project = EDIFICE;
using File = Java.IO.File;
using MyLogger = CASIO_Lib.Log;
using Application = Android.App.Application;
using View = Android.Views.View;
using Point = Android.Graphics.Point;
using Rect = Android.Graphics.Rect;
using Uri = Android.Net.Uri;
using Exception = System.Exception;
using Math = System.Math;
using StringBuilder = System.Text.StringBuilder;
using Thread = System.Threading.Thread;
using Android.Accounts;
using Android.Preferences;

[assembly: Dependency(typeof(EDIFICE.Droid.DependencyUtilsImpl))]

namespace EDIFICE.Droid
{
    /// <summary>
    /// Every measurement creates its own Paint, Typeface or TextView, so separate calls share no
    /// drawing state. The only fields that outlive a call are mCallback and mOnFinishedExport.
    /// </summary>
    public class DependencyUtilsImpl : IDependencyUtils
    {
        /// <summary>
        /// System font family names in the form Typeface.Create accepts.
        /// </summary>
        const string SANS_SERIF_LIGHT = "sans-serif-light";
        const string SANS_SERIF_MEDIUM = "sans-serif-medium";
        const string SANS_SERIF = "sans-serif";

        /// <summary>
        /// Reads Text, DesignFont and FontSize from the label and returns the single-line rendered
        /// width in dp. No wrapping is applied.
        /// </summary>
        public double GetMeasureText(CasioLabel aLabel)
        {
            return GetMeasureTextImpl(aLabel.Text, aLabel.DesignFont, aLabel.FontSize);
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IDependencyUtils reference.
        /// It forwards unchanged to GetMeasureTextImpl.
        /// </summary>
        double IDependencyUtils.GetMeasureText(string aText, string aDesignFont, double aFontSize)
        {
            return GetMeasureTextImpl(aText, aDesignFont, aFontSize);
        }

        /// <summary>
        /// Delegates to the same implementation as the three-argument overload, so the result
        /// depends only on text, design font and size.
        /// </summary>
        double IDependencyUtils.GetMeasureText(string aText, string aDesignFont, CasioLabel.CasioLabelFontFamily aNonJapaneseFontFamily, double aFontSize)
        {
            return GetMeasureTextImpl(aText, aDesignFont, aFontSize);
        }

        /// <summary>
        /// Gets the width by sizing a Paint in physical pixels, measuring the string with it, and
        /// converting the pixel width back to dp. For example, with 14 dp text at density 3 the
        /// paint size is 42 px, and a measured 300 px comes back as 100 dp.
        /// </summary>
        double GetMeasureTextImpl(string aText, string aDesignFont, double aFontSize)
        {
            double ret = -1;
            using Typeface typeface = CreateDesignFont(aDesignFont);
            using Paint paint = new Paint();
            // Density is the dp-to-px factor, for example 2.0 on an xhdpi screen. The whole method
            // scales by it on the way in and divides by it on the way out.
            double density = Application.Context.Resources.DisplayMetrics.Density;
            paint.SetTypeface(typeface);
            // Paint.TextSize is in pixels, so the dp font size is multiplied by density before any
            // measuring.
            paint.TextSize = (float)(aFontSize * density);
            ret = paint.MeasureText(aText);
            // Converts the pixel width back to the dp units the shared layout code uses.
            ret /= density;

            return ret;
        }

        /// <summary>
        /// Returns the font's descent, the positive distance below the baseline, in dp. For
        /// example, a descent of 8.4 px at density 2.8 gives 3 dp.
        /// </summary>
        double IDependencyUtils.GetFontMetricsDescent(string aDesignFont, double aFontSize)
        {
            double ret = -1;
            using Typeface typeface = CreateDesignFont(aDesignFont);
            using Paint paint = new Paint();
            double density = Application.Context.Resources.DisplayMetrics.Density;
            paint.SetTypeface(typeface);
            paint.TextSize = (float)(aFontSize * density);
            ret = paint.GetFontMetrics().Descent;
            ret /= density;

            return ret;
        }

        /// <summary>
        /// Gives the same result as the two-argument descent overload; the computation depends only
        /// on design font and size.
        /// </summary>
        double IDependencyUtils.GetFontMetricsDescent(string aDesignFont, CasioLabel.CasioLabelFontFamily aNonJapaneseFontFamily, double aFontSize)
        {
            double ret = -1;
            using Typeface typeface = CreateDesignFont(aDesignFont);
            using Paint paint = new Paint();
            double density = Application.Context.Resources.DisplayMetrics.Density;
            paint.SetTypeface(typeface);
            paint.TextSize = (float)(aFontSize * density);
            ret = paint.GetFontMetrics().Descent;
            ret /= density;

            return ret;
        }

        /// <summary>
        /// ラベルの改行を含めた高さを取得する
        /// 
        /// 引数で与えられたCasioLabelの見えている幅(aWidth)と
        /// フォントデータを元に、CasioLabelのテキストプロパティによって
        /// 表示する際にテキストが何行になるのかを調べ、
        /// 改行を算出し高さを返す
        /// 
        /// ※既存のGetMeasureTextと条件によって結果が異なる：
        ///   Androidのみで使用しているので可とする
        /// ※aText内に改行コードが含まれているケースをテスト
        /// </summary>
        /// <param name="aLabel">ラベル</param>
        /// <param name="aWidth">見えている幅</param>
        /// <returns>改行、行間を含めた高さ</returns>
        double IDependencyUtils.GetHeight(CasioLabel aLabel, double aWidth)
        {
            // The value is reset to 0 before accumulating, so callers never see -1 from this
            // method.
            double ret = -1;

            using Typeface typeface = CreateDesignFont(aLabel.DesignFont);
            using Paint paint = new Paint();
            string text = aLabel.Text;
            double density = Application.Context.Resources.DisplayMetrics.Density;
            paint.SetTypeface(typeface);
            paint.TextSize = (float)(aLabel.FontSize * density);
            // Font metrics are read after TextSize is set, so they are in pixels for this exact
            // size.
            var fontMetrics = paint.GetFontMetrics();
            // descent + topMargin または descent + bottomMargin
            var ascent = fontMetrics.Ascent;
            // Ascent is negative in Android font metrics, so Descent minus Ascent is the full line
            // height. For example, ascent -37 and descent 10 give 47 px per line.
            var height = fontMetrics.Descent - ascent;

            ret = 0;

            // When aWidth is negative the wrapping loop is skipped and only the single trailing
            // line height below is returned.
            if (aWidth >= 0)    // 本来は、CasioLabel.WidthRequestなので、-1より大きい値が来ることを前提にしたい
            {
                double width = aWidth * density;
                int first = 0;
                string st = "";
                // Greedy wrap that grows a substring one character at a time from the current line
                // start. When the substring becomes wider than the available width, the next line
                // starts at the character that overflowed and one line height is counted. For
                // example, at 200 px with 30 px characters, breaks occur at i = 7, 13 and 19, so
                // 20 characters give four lines. Line-feed characters are measured like any other
                // character and do not force a break here.
                for (int i = 1; i <= text.Length; i++)
                {
                    st = text.Substring(first, i - first);
                    if (paint.MeasureText(st) > width)
                    {
                        // The new line begins at index i - 1, the character that did not fit. The
                        // next iteration therefore measures from that character onward.
                        first = i - 1;
                        ret += height;
                        st = text.Substring(first, 1);
                    }
                }
            }

            // 最終行の下の余白を足す
            ret += height;
            // Converts the accumulated pixel height to dp. For example, 4 lines of 47 px at
            // density 2 give 94 dp.
            ret /= density;

            return ret;
        }

        /// <summary>
        /// ラベルの改行を含めた高さを取得する(Android内という前提で実装)
        /// IF-EDIFICE-035-07-6.2  3. ラベル（CasioLabel）の高さを求める
        /// 詳細な仕様は、IF-EDIFICE-035-07-6から参照可能。
        ///
        /// 既存のGetMeasureTextを使って計算した時と高さが一致しないので調査が必要だったのと、二行表示とellipsize timeに対して、GetMeasureTextで取得した高さが利用しづらかったので追加した。
        /// (GetMeasureTextを使うとaTextにCasioLabelのTextが渡ってくるのでaTextからCasioLabelを特定できない。よって、Ellispize Timeの値をCasioLabelから特定する手段がなく、データを渡す手法を変更するのは影響が大きすぎ)
        /// </summary>
        /// <param name="aLabel">ラベル</param>
        /// <param name="aWidth">見えている幅</param>
        /// <returns>改行、行間を含めた高さ</returns>
        double IDependencyUtils.GetHeight2(CasioLabel aLabel, double aWidth)
        {
            // CasioLabelの左右Marginを考慮した横幅（補正後横幅）を計算
            double width = aWidth - aLabel.Margin.Left - aLabel.Margin.Right;

            // AndroidでCasioLabelと見た目が同じになり、CasioLabelとの反映具合の差分がないTextViewをメモリ上に作成し、
            // CasioLabelの幅以上の描画をしないように、widthSpecを使って計測する。
            using Typeface typeface = CreateDesignFont(aLabel.DesignFont);
            // Float density because TextView and StaticLayout widths here are float and int pixel
            // values.
            float density = Application.Context.Resources.DisplayMetrics.Density;
            // The TextView is created off-screen on the application context. It is never attached
            // to a window and exists only so Measure can compute a height.
            var textView = new TextView(Application.Context) { Text = aLabel.Text };
            textView.SetTextSize(ComplexUnitType.Dip, (float)aLabel.FontSize);  // Android版では、textSizeをdpで受け取る
            textView.Typeface = typeface;
            textView.SetIncludeFontPadding(false);  // ascent + descentの余白を表示しない（iOSのUILabelと描画の仕方を同じにするため）
            // Order matters: padding and line spacing are applied first, because FitText and
            // UpdateMultilineEllipsize build StaticLayouts from the view's current spacing.
            // UpdateProperty reads the descent at the label's original size, before FitText can
            // shrink it.
            UpdateProperty(aLabel, textView);
            // FitText gets the width in pixels. When aWidth is negative, or the margins exceed it,
            // the width is not positive, so both this step and UpdateMultilineEllipsize skip
            // through their width guards.
            FitText(aLabel, textView, width * density);
            // Runs after FitText so the ellipsis is cut with the final font size. The measure that
            // follows uses an Exactly width of (int)(width * density) px when aWidth is not
            // negative, and otherwise an unconstrained width. For example, aWidth 320 with margins
            // 16 + 16 gives 288 dp, which is 576 px at density 2. The MeasuredHeight is then
            // divided by density.
            UpdateMultilineEllipsize(aLabel, textView, width * density);

            // GetHeight用

            // アプリのMargin内に収めるため、渡されたwidthのサイズで固定する。
            var widthSpec = (aWidth < 0) ?
                View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) :
                View.MeasureSpec.MakeMeasureSpec((int)(width * density), MeasureSpecMode.Exactly);   // 幅のサイズを固定し、子要素のサイズ以上に広げて描画しない設定

            // テキストの高さは、可変なので0で固定し、Textに応じた高さを返す？
            var heightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);  // widthが保留状態の時は制限をかけず描画可能にする。MeasureSpecMode.Unspecified

            // Textを取得した設定で描画させる
            textView.Measure(widthSpec, heightSpec); // 描画前にStyleの設定を反映させてからAndroidの機能を使って計算させたほうが精度が上がる。

            // 描画後にTextViewの高さを取得する
            return textView.MeasuredHeight / density;
        }

        /// <summary>
        /// CasioEntryの改行を含めた高さを取得する
        /// </summary>
        /// <param name="aEntry">エントリ(入力ボックス）</param>
        /// <param name="aWidth">見えている幅</param>
        /// <returns>改行、行間を含めた高さ</returns>
        double IDependencyUtils.GetEntryHeight(CasioEntry aEntry, double aWidth)
        {
            // CasioLabelの左右Marginを考慮した横幅（補正後横幅）を計算
            double lWidth = aWidth - aEntry.Margin.Left - aEntry.Margin.Right;

            // AndroidでCasioEntryと見た目が同じになり、CasioEntryとの反映具合の差分がないTextViewをメモリ上に作成し、
            // 利用する値を高さのみなので、widthの値は全て0として描画。
            var density = Application.Context.Resources.DisplayMetrics.Density;
            // The height comes from an off-screen EditText, so the platform's default EditText
            // styling contributes to the measured result.
            var lEditText = new EditText(Application.Context);
            // When the entry opts out of inner padding, the default padding is replaced with
            // explicit pixel values.
            if(!aEntry.NeedInnerPadding)
            {
                // SetPadding takes raw pixels in left, top, right, bottom order: 10 px left, 10 px
                // bottom, none on the other two sides. These values are not scaled by density.
                lEditText.SetPadding(10, 0, 0, 10);
            }
            // Text must be set before Measure so that its line count drives the measured height.
            lEditText.Text = aEntry.Text;
            lEditText.SetTextSize(ComplexUnitType.Dip, (float)aEntry.FontSize);  // Android版では、textSizeをdpで受け取る
            // アプリのMargin内に収めるため、渡されたwidthのサイズで固定する。
            var widthSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            // テキストの高さは、可変なので0で固定し、Textに応じた高さを返す
            var heightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            // Both specs are Unspecified, so no width limits wrapping. MeasuredHeight, converted
            // to dp on return, reflects the text, font size and padding only.
            lEditText.Measure(widthSpec, heightSpec); // 描画前にStyleの設定を反映させてからAndroidの機能を使って計算させたほうが精度が上がる。
            // 描画後にTextViewの高さを取得する

            return lEditText.MeasuredHeight / density;
        }

        /// <summary>
        /// テキストの描画設定を変更する
        /// </summary>
        /// <param name="aLabel">ラベル</param>
        /// <param name="aTextView">テキスト</param>
        private void UpdateProperty(CasioLabel aLabel, TextView aTextView)
        {
            // IF-EDIFICE-035-07-6.2  3. ラベル（CasioLabel）の高さを求める
            float density = Application.Context.Resources.DisplayMetrics.Density;

            // AndroidのTextViewのSetMaxLinesメソッドは、Trueの場合は1を引数に渡すと2行の高さが取れてしまうので、
            // 1行表示のときは何もしない。
            if (aLabel.MaxLines > 0)
            {
                // A positive MaxLines caps the view's line count. A value of 0 or less leaves the
                // TextView's default, which has no cap.
                aTextView.SetMaxLines(aLabel.MaxLines);
            }
            // SetSingleLine(false) is applied only above one line. A MaxLines of 1 or less keeps
            // the view's existing line mode.
            if (aLabel.MaxLines > 1)
            {
                aTextView.SetSingleLine(false);
            }

            // 行間が0未満にならないように調整

            double fontMetricDescent = GetFontMetricDescent(aLabel, aTextView);
            // Subtracts the descent, in dp, from the requested extra spacing and clamps the result
            // at zero. For example, LineSpacingExtra 6 with a 4 dp descent gives 2 dp, and 3 with
            // a 4 dp descent gives 0.
            float lineSpacingExtra = (float)Math.Max(aLabel.LineSpacingExtra - fontMetricDescent, 0);

            // The extra spacing is converted to pixels, for example 2 dp becomes 4 px at density
            // 2. The current spacing multiplier is passed back unchanged.
            aTextView.SetLineSpacing(lineSpacingExtra * density, aTextView.LineSpacingMultiplier);

            // iOSのように上下左右にパディングをかける。
            Thickness padding = aLabel.Padding;
            // Each padding side is rounded to the nearest pixel. For example, 7.5 dp at density
            // 2.625 is 19.6875, which rounds to 20 px.
            int paddingBottom = (int)Math.Round(padding.Bottom * density);
            int paddingTop = (int)Math.Round(padding.Top * density);
            int paddingRight = (int)Math.Round(padding.Right * density);
            int paddingLeft = (int)Math.Round(padding.Left * density);

            // 行間が正の場合は上下にパディングを追加する。
            // 行間が負の場合は、AndroidでiOSより上下に余分に行間のかけられるので、調整
            double extraVerticalSpace = aLabel.LineSpacingExtra;
            // Only positive line spacing adds vertical padding. Zero or negative spacing leaves
            // top and bottom padding as converted.
            if (extraVerticalSpace > 0)
            {
                // Half the spacing is truncated to an int and added to both sides as-is, without
                // density scaling. For example, 5 becomes 2 on each side, and 1 adds nothing.
                int extraVerticalPadding = (int)(extraVerticalSpace / 2);
                paddingTop += extraVerticalPadding;
                paddingBottom += extraVerticalPadding;
            }

            // SetPadding takes left, top, right, bottom in pixels. The vertical values already
            // include the spacing share added above.
            aTextView.SetPadding(paddingLeft, paddingTop, paddingRight, paddingBottom);
        }

        /// <summary>
        /// 指定の表示エリアサイズで、ボタン内に収める場合にボタンの大きさの表示エリアサイズで適切なフォントサイズを決定する。
        /// ボタンの大きさは、一行に表示する文字の領域の大きさで、テキストに応じて倍角の文字は、ボタン横幅１文字の大きさの文字のフォントサイズで設定されている。
        /// </summary>
        /// <param name="aLabel"></param>
        /// <param name="aTextView"></param>
        /// <param name="aWidth"></param>
        private void FitText(CasioLabel aLabel, TextView aTextView, double aWidth)
        {
            // AndroidにはMinimumFontSize(n以下にリサイズしない)の機能がなく、アプリ個別で実装する
            if (aLabel.MinimumFontSize > 0 && aWidth > 0)
            {
                // A MaxLines of 0 or less is treated as one line when deciding whether a trial
                // size fits.
                int lMaxLines = aLabel.MaxLines > 0 ? aLabel.MaxLines : 1;
                // Api29(Android 10) PreviewでStaticLayoutを作成する際に利用するテキストの省略方法"Elipsize"のデフォルト値が変わったので、同じデフォルト値を設定してもらう。
                var lEllipsize = aTextView.Ellipsize;

                // Tries whole font sizes from the label's FontSize down to MinimumFontSize and
                // stops at the first size whose wrapped layout fits in lMaxLines. For example,
                // FontSize 16.5 starts at 16. With a minimum of 12 and no size fitting, the view
                // is left at 12. Ellipsize is saved before the loop and written back after it, so
                // building trial layouts does not change it.
                for (int fontsize = (int)aLabel.FontSize; fontsize >= aLabel.MinimumFontSize; fontsize--)
                {
                    // Setting the size updates the TextView's Paint. The StaticLayout below
                    // therefore measures with this trial size.
                    aTextView.SetTextSize(ComplexUnitType.Dip, fontsize);
                    var lTextPaint = aTextView.Paint;
                    var lLineSPacingMultiplier = aTextView.LineSpacingMultiplier;
                    var lLineSpacingExtra = aTextView.LineSpacingExtra;
                    var lIncludeFontPadding = aTextView.IncludeFontPadding;
                    // An off-screen view that has not been laid out has no Layout yet. In that
                    // case AlignNormal is used.
                    var lAlignment = aTextView.Layout != null ? aTextView.Layout.GetAlignment() : Android.Text.Layout.Alignment.AlignNormal;
                    // Wraps the full label text at aWidth pixels with the view's own paint,
                    // spacing and font-padding flag, so the line count matches what the view would
                    // produce.
                    var lLayout = new StaticLayout(
                        aLabel.Text,
                        lTextPaint,
                        (int)aWidth,    // CasioLabelで与えられたdpの幅（アプリ上設定したサイズ）とAndroid端末にて計測するサイズを一致させる。
                        lAlignment,
                        lLineSPacingMultiplier,
                        lLineSpacingExtra,
                        lIncludeFontPadding);

                    // Breaking here keeps the largest size that fits, because sizes are tried from
                    // largest to smallest.
                    if (lLayout.LineCount <= lMaxLines)
                    {
                        break;
                    }
                }
                // Api29(Android 10) PreviewでStaticLayoutを作成する際に利用するテキストの省略方法"Elipsize"のデフォルト値が変わったので、
                // 同じデフォルト値を設定して、TextViewで省略方法を使うことを防ぐ。
                aTextView.Ellipsize = lEllipsize;
            }
        }

        /// <summary>
        /// 行数制限をしていて、かつ行数制限以上テキストがある際の省略方法 Ellipsize Timeをして文字を"..."に置き換えたText Viewのテキストを更新する
        /// </summary>
        /// <param name="aLabel"></param>
        /// <param name="aTextView"></param>
        /// <param name="aWidth"></param>
        private void UpdateMultilineEllipsize(CasioLabel aLabel, TextView aTextView, double aWidth)
        {
            // Only the End truncation mode is handled. Any other Ellipsize value leaves the
            // TextView's text and ellipsize settings untouched.
            if (aLabel.Ellipsize == CasioLabel.CasioLabelTruncate.End)
            {
                // 1行表示の際のEllipsize Time
                var lEllipsisTimeStr = Android.Text.TextUtils.TruncateAt.End;

                // Without a positive width no layout can be built, so the method returns before
                // changing anything.
                if (aWidth <= 0)
                {
                    // 1行表示の際のEllipsize TimeはMaxLinesが明示的に宣言されていなくても、最終行の幅が足りなかったり、maxLines > 1以上で宣言されていなくても実行するので、早期リターンしている。
                    return;
                }
                // A MaxLines of 0 or less is treated as a single line.
                int lMaxLines = aLabel.MaxLines > 0 ? aLabel.MaxLines : 1;

                float lEllipsizedWidth = 0;

                // 1行に制限されている場合はこっち
                if (lMaxLines == 1)
                {
                    // For one line, the platform's own end ellipsis is used. Horizontal scrolling
                    // keeps the text on one line, so the view truncates it with an ellipsis
                    // instead of wrapping.
                    aTextView.Ellipsize = lEllipsisTimeStr;
                    // setSingleLine()を使わない方法の１行
                    aTextView.SetHorizontallyScrolling(true);
                    return;
                }

                // Multi-line text is cut manually below. The view's own ellipsize and horizontal
                // scrolling are cleared so they do not also apply.
                aTextView.Ellipsize = null;
                aTextView.SetHorizontallyScrolling(false);

                var lTextPaint = aTextView.Paint;
                var lLineSpacingMultiplier = aTextView.LineSpacingMultiplier;
                var lLineSpacingExtra = aTextView.LineSpacingExtra;
                var lIncludeFontPadding = aTextView.IncludeFontPadding;
                var lAlignment = aTextView.Layout != null ? aTextView.Layout.GetAlignment() : Android.Text.Layout.Alignment.AlignNormal;
                // Lays out the full text at the target width to find how many lines it needs and
                // how wide each line is.
                var lLayout = new StaticLayout(
                    aLabel.Text,
                    lTextPaint,
                    (int)aWidth,    // CasioLabelで与えられたdpの幅（アプリ上設定したサイズ）とAndroid端末にて計測するサイズを一致させる。
                    lAlignment,
                    lLineSpacingMultiplier,
                    lLineSpacingExtra,
                    lIncludeFontPadding);

                // If the text already fits within lMaxLines, the original text is kept as-is.
                if (lLayout.LineCount <= lMaxLines)
                {
                    //ラベルの行数が上限に達しない場合はリターン
                    return;
                }

                // The truncation budget is the sum of the widths of the first lMaxLines lines. For
                // example, with line widths of 180 px and 170 px and MaxLines 2, the budget is 350
                // px.
                for (int i = 0; i < lMaxLines; i++)
                {
                    lEllipsizedWidth += lLayout.GetLineMax(i);
                }

                // TextUtils.Ellipsize cuts the single-run text to fit the summed width with an
                // ending ellipsis. The result replaces the view's text, so the measured height
                // reflects the shortened string.
                var linedTxt = TextUtils.Ellipsize(aLabel.Text, aTextView.Paint, lEllipsizedWidth, lEllipsisTimeStr);

                // Note: 上記はTextUtils.Ellipsizeメソッド(非推奨)のデフォルト動作に寄せるようにしています。
                // このメソッドはEllipsisTime.Endだとubound + TextPaint + trim(true)で使われるので「\n」と「\n\n」と「 \n」と「\n 」がすべて「…」になります。
                aTextView.Text = linedTxt;
            }
        }

        /// <summary>
        /// Returns the TextView paint's descent in dp at whatever text size the view currently has.
        /// </summary>
        private double GetFontMetricDescent(CasioLabel aLabel, TextView aTextView)
        {
            // IF-EDIFICE-035-07-6.2  3. ラベル（CasioLabel）の高さを求める
            float density = Application.Context.Resources.DisplayMetrics.Density;

            // Descent is in pixels. Dividing by density gives dp, the unit UpdateProperty compares
            // against LineSpacingExtra.
            return aTextView.Paint.GetFontMetrics().Descent / density;
        }

        // アプリで利用しているフォントを作成する
        private Typeface CreateDesignFont(string designFont)
        {
            // Starts as null and is assigned a Typeface by the if-chain below on every path, so
            // the method never returns null.
            Typeface typeface = null;

            // Checks the current UI culture name prefix: "ja-JP" gives true, "en-US" gives false.
            // It decides between system sans-serif and the bundled Roboto files.
            bool isJa = CultureInfo.CurrentUICulture.Name.StartsWith("ja");

            // A missing or blank design name picks a culture-dependent default. The if-chain below
            // runs regardless of this block, and any name that matches none of its constants
            // reaches its final else and becomes SansSerif.
            if (string.IsNullOrWhiteSpace(designFont))
            {
                if (isJa)
                {
                    typeface = Typeface.SansSerif;
                }
                else
                {
                    // Loads a font file bundled in the app's assets through the Forms context's
                    // AssetManager.
                    typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Regular.ttf");
                }
            }

            // AndroidではUIが入ってないのでjava.lang.IllegalStateExceptionになるので、PreviewPage作成時にCatchしていた。
            // IOSに合わせるのが筋か確認が必要。null返却するように修正。
            // 日英の差分吸収について、テスト実施時に合意が取れなかった。Android Q TypefaceとAndroid Pの
            // TypefaceでデフォルトフォントはRoboto（※端末によってはFallbackフォントあり）になるので、
            // 暫定対応として、Android側でRobotoフォントへ置き換える対応でテストを進めた。
            if (CasioLabel.TITLE.Equals(designFont))
            {
                // TITLE uses bold system sans-serif under Japanese UI and the bundled Roboto
                // Medium otherwise.
                if (isJa)
                {
                    typeface = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold);
                }
                else
                {
                    typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Medium.ttf");
                }
            }
            else if (CasioLabel.HIRA_KAKU_PRO_N_W6.Equals(designFont))
            {
                // Mapped to bold system sans-serif whatever the UI culture.
                typeface = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold);
            }
            else if (CasioLabel.ROBOTO_LIGHT.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Light.ttf");
            }
            else if (CasioLabel.ROBOTO_MEDIUM.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Medium.ttf");
            }
            else if (CasioLabel.ROBOTO_REGULAR.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Regular.ttf");
            }
            else if (CasioLabel.ROBOTO_BOLD.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Bold.ttf");
            }
            else if (CasioLabel.CO2_REGULAR.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "CO2-Regular.ttf");
            }
            else if (CasioLabel.HELVETICA_NEUE_LIGHT.Equals(designFont))
            {
                // Each HELVETICA_NEUE weight maps to the bundled Roboto file of the same weight,
                // and the ROBOTO_* names map to the same files.
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Light.ttf");
            }
            else if (CasioLabel.HELVETICA_NEUE_MEDIUM.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Medium.ttf");
            }
            else if (CasioLabel.HELVETICA_NEUE_REGULAR.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Regular.ttf");
            }
            else if (CasioLabel.HELVETICA_NEUE_BOLD.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Roboto-Bold.ttf");
            }
            else if (CasioLabel.CRIMSONTEXT_ROMAN.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "CrimsonText-Roman.ttf");
            }
            else if (CasioLabel.OSWALD_DEMIBOLD.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Oswald-DemiBold.ttf");
            }
            else if (CasioLabel.OSWALD_MEDIUM.Equals(designFont))
            {
                typeface = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "Oswald-Medium.ttf");
            }
            else
            {
                // Any name not listed above, including null, falls back to system sans-serif.
                typeface = Typeface.SansSerif;
            }

            // Callers wrap the returned Typeface in a using declaration, so it is disposed when
            // their measurement ends.
            return typeface;
        }

        /// <summary>
        /// Reads the summary text from the app assets. Like every LoadTextAsset call, a missing
        /// file yields an empty string.
        /// </summary>
        public string GetOSSLicenseSummary()
        {
            return LoadTextAsset("Licenses/summary.txt");
        }

        /// <summary>
        /// A fixed count of license folders. Indexes are formatted into "Licenses/NN/..." paths, so
        /// folder names must match this count.
        /// </summary>
        public int GetOSSLicenseCount()
        {
            // TXTファイルの数
            return 13;
        }

        public string GetOSSLicenseTitle(int index)
        {
            // The title file path uses a two-digit zero-padded index. For example, index 3 reads
            // Licenses/03/title.txt.
            return LoadTextAsset(GetOSSLicenseTitleFileName(index));
        }

        private string GetOSSLicenseTitleFileName(int index)
        {
            // The D2 format pads to two digits, so 7 becomes "07". Indexes of 100 and above
            // produce three digits.
            return string.Format("Licenses/{0:D2}/title.txt", index);
        }

        private string GetOSSLicenseNoticeFileName(int index)
        {
            return string.Format("Licenses/{0:D2}/notice.txt", index);
        }

        private string GetOSSLicenseCopyrightFileName(int index)
        {
            return string.Format("Licenses/{0:D2}/copyright.txt", index);
        }

        private string GetOSSLicenseLicenseFileName(int index)
        {
            return string.Format("Licenses/{0:D2}/license.txt", index);
        }

        public string GetOSSLicenseBody(int index)
        {
            // Each part is trimmed at the end so that the blank-line separators below are uniform.
            string notice = LoadTextAsset(GetOSSLicenseNoticeFileName(index))?.TrimEnd();
            string copyright = LoadTextAsset(GetOSSLicenseCopyrightFileName(index))?.TrimEnd();
            string license = LoadTextAsset(GetOSSLicenseLicenseFileName(index))?.TrimEnd();

            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(notice))
            {
                builder.AppendLine(notice);
                builder.AppendLine();
            }
            if (!string.IsNullOrEmpty(copyright))
            {
                builder.AppendLine(copyright);
                builder.AppendLine();
            }
            if (!string.IsNullOrEmpty(license))
            {
                builder.AppendLine(license);
                builder.AppendLine();
            }

            // Returns an empty string when all three files are missing or empty.
            return builder.ToString();
        }

        public string GetEulaHtml(string cultureName)
        {
            // A null culture skips every check and gets the English file.
            if (cultureName != null)
            {
                // Ordinal, case-sensitive prefix checks. "ja-JP" matches, "JA" does not.
                if (cultureName.StartsWith("ja", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/eula_ja.html");
                }
                else if (cultureName.StartsWith("en", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/eula_en.html");
                }
                else if (cultureName.StartsWith("zh-Hans", StringComparison.Ordinal) ||
                    cultureName.StartsWith("zh-CN", StringComparison.Ordinal))
                {
                    // Only Simplified Chinese names starting with "zh-Hans" or "zh-CN" get the
                    // Chinese file. "zh-TW" and "zh-Hant" fall through to English.
                    return LoadTextAsset("html/eula_zh.html");
                }
            }

            // Every unmatched culture falls back to the English EULA.
            return LoadTextAsset("html/eula_en.html");                  // Default
        }

        public string GetPrivacyNoticeHtml(string cultureName)
        {
            if (cultureName != null)
            {
                if (cultureName.StartsWith("de", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_de.html");
                }
                else if (cultureName.StartsWith("es", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_es.html");
                }
                else if (cultureName.StartsWith("fr", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_fr.html");
                }
                else if (cultureName.StartsWith("it", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_it.html");
                }
                else if (cultureName.StartsWith("ja", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_ja.html");
                }
                else if (cultureName.StartsWith("pt", StringComparison.Ordinal))
                {
                    // Any "pt" culture, "pt-PT" included, gets the Brazilian Portuguese notice.
                    return LoadTextAsset("html/privacy_notice_pt-BR.html");
                }
                else if (cultureName.StartsWith("en", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_en.html");
                }
                else if (cultureName.StartsWith("zh-Hans", StringComparison.Ordinal) ||
                    cultureName.StartsWith("zh-CN", StringComparison.Ordinal))
                {
                    return LoadTextAsset("html/privacy_notice_zh.html");
                }
            }

            // Null and unmatched cultures all get the English privacy notice.
            return LoadTextAsset("html/privacy_notice_en.html");
        }

        private string LoadTextAsset(string fileName)
        {
            // Starts as empty so both exception paths return string.Empty rather than null.
            string content = string.Empty;

            Android.Content.Res.AssetManager assets = Application.Context.Assets;

            try
            {
                // Opens the asset stream and decodes it as UTF-8. The using block disposes the
                // reader and the asset stream it wraps.
                using (var sr = new System.IO.StreamReader(assets.Open(fileName), Encoding.GetEncoding(Encoding.UTF8.BodyName)))
                {
                    content = sr.ReadToEnd();
                }
            }
            catch (Java.IO.FileNotFoundException e)
            {
                // A missing asset is logged at debug level only and produces an empty result.
                MyLogger.Debug(string.Empty, "LoadTextAsset() FileNotFoundException. Message={0}", e.Message);
            }
            catch (Exception e)
            {
                // Any other read failure is logged as an error and also produces an empty result.
                MyLogger.Error(string.Empty, "LoadTextAsset() Exception. Message={0}", e.Message);
            }

            return content;
        }

        Task<string> IDependencyUtils.CreateWorldTimeMapSelectedMarker(string filename, string baseFilename, string centerFilename, string targetFilename)
        {
            // The whole composition runs inside Task.Run, so decoding and PNG encoding happen away
            // from the caller's thread.
            return Task.Run(async () =>
          {
              Android.Content.Context context = Application.Context;
              // GetDir creates or opens the app-private "drawing_cache" directory. Output files
              // are overwritten there on each call with the same filename.
              var file = new File(context.GetDir("drawing_cache", FileCreationMode.Private), filename);
              string absoluteFilepath = file.AbsolutePath;

              var fileImageSource = new FileImageSource { File = baseFilename };
              // The base image sets the output size. If it fails to load, CreateBitmap returns
              // null and the later Width access throws, faulting the returned task.
              var mapSelectBitmap = await CreateBitmap(context, fileImageSource);

              Bitmap mapSelectTargetBitmap = null;
              // The target overlay is optional. A null or empty name skips loading it.
              if (!string.IsNullOrEmpty(targetFilename))
              {
                  var targetImageSource = new FileImageSource { File = targetFilename };
                  mapSelectTargetBitmap = await CreateBitmap(context, targetImageSource);
              }

              Bitmap centerBitmap = null;
              if (!string.IsNullOrEmpty(centerFilename))
              {
                  var centerImageSource = new FileImageSource { File = centerFilename };
                  centerBitmap = await CreateBitmap(context, centerImageSource);
              }

              // Width and height come from the base bitmap. The overlays are drawn at the origin
              // without scaling.
              int width = mapSelectBitmap.Width;
              int height = mapSelectBitmap.Height;
              // ARGB_8888 starts fully transparent, so any area the base image leaves transparent
              // stays transparent in the PNG.
              Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
              Canvas canvas = new Canvas(bitmap);
              Paint paint = new Paint();

              canvas.DrawBitmap(mapSelectBitmap, 0, 0, paint);

              // Draws the target four times, rotating the canvas about its centre between draws.
              // Rotations accumulate: 0°, then 90°, then 90+180 = 270°, then 270+270 = 540°, which
              // is 180°. The marker therefore appears in all four orientations.
              if (mapSelectTargetBitmap != null)
              {
                  canvas.DrawBitmap(mapSelectTargetBitmap, 0, 0, paint);
                  canvas.Rotate(90.0f, width / 2, height / 2);
                  canvas.DrawBitmap(mapSelectTargetBitmap, 0, 0, paint);
                  canvas.Rotate(180.0f, width / 2, height / 2);
                  canvas.DrawBitmap(mapSelectTargetBitmap, 0, 0, paint);
                  canvas.Rotate(270.0f, width / 2, height / 2);
                  canvas.DrawBitmap(mapSelectTargetBitmap, 0, 0, paint);
              }

              // The centre overlay is drawn last, on top. When a target was drawn, the canvas is
              // still rotated 180° at this point, so the centre image is drawn rotated 180°.
              if (centerBitmap != null)
              {
                  canvas.DrawBitmap(centerBitmap, 0, 0, paint);
              }

              // PNG is lossless, so the quality argument of 100 has no effect on the output.
              // FileMode.Create truncates any earlier file with the same name.
              using (FileStream outputStream = new FileStream(absoluteFilepath, FileMode.Create))
              {
                  bitmap.Compress(Bitmap.CompressFormat.Png, 100, outputStream);
              }

              // Recycle frees the native pixel memory and Dispose releases the managed wrapper.
              // Both use ?. because overlays may never have been loaded.
              mapSelectBitmap?.Recycle();
              mapSelectBitmap?.Dispose();
              mapSelectTargetBitmap?.Recycle();
              mapSelectTargetBitmap?.Dispose();
              centerBitmap?.Recycle();
              centerBitmap?.Dispose();
              centerBitmap = null;

              bitmap?.Recycle();
              bitmap?.Dispose();
              bitmap = null;

              return absoluteFilepath;
          });
        }

        Task<string> IDependencyUtils.CaptureScreen(string filename)
        {
            // The file path is computed inside Task.Run. The actual view capture is then
            // marshalled to the main thread, because views may only be touched there.
            return Task.Run(async () =>
            {
                Android.Content.Context context = Application.Context;
                var file = new File(context.GetDir("drawing_cache", FileCreationMode.Private), filename);
                string absoluteFilepath = file.AbsolutePath;

                // The returned task completes only after the capture and PNG write on the UI
                // thread have finished.
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    var activity = Xamarin.Forms.Forms.Context as Activity;
                    double density = context.Resources.DisplayMetrics.Density;
                    // Converts the shared navigation model's content-area height from dp to
                    // pixels. This becomes the number of rows kept from the bottom of the capture.
                    int height = (int)(App.Model.Navigation.ContentsArea.Height * density);
                    var rootView = activity.Window.DecorView.RootView;

                    // TextView layers are switched to software rendering before building the
                    // drawing cache, and switched back to hardware afterwards.
                    ChangeLayerType(rootView, LayerType.Software);
                    rootView.DrawingCacheEnabled = true;
                    rootView.BuildDrawingCache(true);
                    // DrawingCache holds the full decor view, including the status bar area, in
                    // pixels.
                    Bitmap captureBitmap = rootView.DrawingCache;

                    int w = captureBitmap.Width;
                    int h = captureBitmap.Height;
                    // Keeps only the bottom `height` rows. For example, a 2400 px decor view with
                    // a 700 dp content area at density 3 keeps 2100 px starting at y = 300.
                    var bitmap = Bitmap.CreateBitmap(captureBitmap, 0, h - height, w, height);
                    captureBitmap?.Recycle();
                    captureBitmap?.Dispose();

                    // The cache is disabled and destroyed right after cropping, so the decor view
                    // does not keep a full-screen bitmap alive.
                    rootView.DrawingCacheEnabled = false;
                    rootView.DestroyDrawingCache();
                    // Restores hardware layers on the same TextViews that were switched before the
                    // capture.
                    ChangeLayerType(rootView, LayerType.Hardware);
                    using (FileStream outputStream = new FileStream(absoluteFilepath, FileMode.Create))
                    {
                        bitmap.Compress(Bitmap.CompressFormat.Png, 100, outputStream);
                    }

                    bitmap?.Recycle();
                    bitmap?.Dispose();
                    bitmap = null;
                });

                // Returns the file path only after the main-thread work has completed.
                return absoluteFilepath;
            });
        }

        /// <summary>
        /// Walks the view tree depth-first. ViewGroups are only recursed into, and the layer type
        /// is set only on leaf views that are TextViews, EditText included.
        /// </summary>
        private void ChangeLayerType(View aRoot, LayerType aLayerType)
        {
            var group = aRoot as ViewGroup;
            if(group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    ChangeLayerType(group.GetChildAt(i), aLayerType);
                }
            }
            else
            {
                // Leaf views that are not TextViews are left unchanged.
                var text = aRoot as Android.Widget.TextView;
                if(text != null)
                {
                    try
                    {
                        // Any exception from SetLayerType is swallowed, so one failing view does
                        // not stop the rest of the traversal.
                        text.SetLayerType(aLayerType, null);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Decodes an ImageSource with the matching Xamarin.Forms Android handler. It returns null
        /// when loading is cancelled or raises a Java IOException, and callers must handle that
        /// null.
        /// </summary>
        private static async Task<Bitmap> CreateBitmap(Android.Content.Context aContext, ImageSource aSource)
        {
            Bitmap bitmap = null;

            try
            {
                // The handler is chosen by source type. Other exception types propagate to the
                // caller's task.
                bitmap = await CreateImageSourceHandler(aSource).LoadImageAsync(aSource, aContext);
            }
            catch (TaskCanceledException)
            {
              // why TaskCanceledException occured when close the app. push the button to home.
            }
            catch (Java.IO.IOException)
            {
                // IT must be eat.
            }

            return bitmap;
        }

        /// <summary>
        /// Picks the handler for the ImageSource subtype: file, stream or URI. For any other type
        /// it returns null.
        /// </summary>
        private static IImageSourceHandler CreateImageSourceHandler(ImageSource aSource)
        {
            IImageSourceHandler ret = null;

            var fileSource = aSource as FileImageSource;
            var streamSource = aSource as StreamImageSource;
            var uriSource = aSource as UriImageSource;

            if (fileSource != null)
            {
                ret = new FileImageSourceHandler();
            }
            else if (streamSource != null)
            {
                ret = new StreamImagesourceHandler();
            }
            else if (uriSource != null)
            {
                ret = new ImageLoaderSourceHandler();
            }

            return ret;
        }

        public void SendAppDate(CityTimeInfo htCityTimeInfo)
        {
            // Nothing happens when there is no city info or when its DateTime is the unset
            // MinValue.
            if (htCityTimeInfo == null || htCityTimeInfo.DateTime == DateTime.MinValue)
            {
                return;
            }

            int timeZone = htCityTimeInfo.TimeZone;
            DateTime dt = htCityTimeInfo.DateTime;
            // TimeZone is in minutes and is subtracted. For example, 540 moves the time back 9
            // hours.
            dt = dt.AddMinutes(-1 * timeZone);
        }

        public void CloseExtraPage()
        {
            // Delegates to MyApplication to close the extra-page activities above the main page.
            MyApplication.CloseExtraPageActivity();
        }

        public void InitLibrary()
        {
            // no operation
        }

        public bool IsApplicationInForeground()
        {
            return MyApplication.IsApplicationInForeground();
        }

        public bool IsMainPageInForeground()
        {
            // The main page counts as in front whenever MyApplication reports no extra-page
            // activities open.
            return !MyApplication.HasExtraPageActivities;
        }

        public void LaunchLocationSourceSettings()
        {
            // Starting an activity from the application context requires the NewTask flag.
            // SetWatchSettingMode is then called on the shared model once the settings screen is
            // launched.
            Application.Context.StartActivity(new Intent(Settings.ActionLocationSourceSettings).AddFlags(ActivityFlags.NewTask));
            App.Model.SetWatchSettingMode();
        }

        public void LaunchBluetoothSettings()
        {
            Application.Context.StartActivity(new Intent(Settings.ActionBluetoothSettings).AddFlags(ActivityFlags.NewTask));
            App.Model.SetWatchSettingMode();
        }

        public bool IsSetLocationInfo()
        {
            // Location counts as set when either the GPS or the network provider is enabled. Both
            // being off returns false.
            LocationManager lm = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            bool bGpsEnabled = lm.IsProviderEnabled(LocationManager.GpsProvider);
            bool bNetworkEnabled = lm.IsProviderEnabled(LocationManager.NetworkProvider);

            if (bGpsEnabled || bNetworkEnabled)
            {
                return true;
            }

            return false;
        }

        public void LaunchApplicationDetailsSettings()
        {
            var intent = new Intent(Settings.ActionApplicationDetailsSettings);
            intent.AddFlags(ActivityFlags.NewTask);
            // The "package" scheme URI with this app's package name makes the settings screen open
            // on this app's details page.
            Uri packageNameUri = Uri.FromParts("package", Application.Context.PackageName, null);
            intent.SetData(packageNameUri);
            Application.Context.StartActivity(intent);
            App.Model.SetWatchSettingMode();
        }

        public bool IsSetLocationPermission()
        {
            // https://developer.android.com/reference/android/Manifest.permission#ACCESS_FINE_LOCATION
            // Android M からは実行時のパーミッションチェックが必要な様子なので、
            // ContextLcompat.checkPermission()を追加
            // ただし、AndroidManifest.xml の targetSdkVersion="23" が必要
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
#pragma warning disable CS0219 // 変数 'lm' が割り当てられていますが、その値は使用されていません
                LocationManager lm = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
#pragma warning restore CS0219 // 変数 'lm' が割り当てられていますが、その値は使用されていません
                // From Android M onward, fine location must be granted at runtime for this to
                // return true.
                if (ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
                {
                    return true;
                }

                return false;
            }

            // Before Android M, permissions are granted at install time, so the check returns
            // true.
            return true;
        }

        /// <summary>
        /// Holds the caller waiting for a music-picker result. OnActivityResult clears it after
        /// delivering, and a second launch before the result arrives replaces the earlier callback.
        /// </summary>
        ICasioMusicPicker mCallback;

        /// <summary>
        /// 端末の Media Picker を利用するために呼び出し
        /// </summary>
        /// <param name="aCallback"></param>
        public void LunchMusicPicker(ICasioMusicPicker aCallback)
        {
            // Stored before launching so the result handler can find the caller.
            this.mCallback = aCallback;
            // The current Forms context is cast to MainActivity, whose StartActivityForResult
            // overload takes a result delegate.
            var activity = Xamarin.Forms.Forms.Context as MainActivity;
            // 端末の Media Picker を呼び出す
            Intent intent = new Intent(Intent.ActionPick);
            // Restricts the pick to audio items from the external media store.
            intent.SetType("audio/*");
            intent.SetData(MediaStore.Audio.Media.ExternalContentUri);

            // Passes OnActivityResult as the result delegate, so the URIs are delivered through
            // mCallback.
            activity.StartActivityForResult(intent, this.OnActivityResult);

            // Marks the shared model's watch-setting mode as the picker activity opens.
            App.Model.SetWatchSettingMode();
        }

        /// <summary>
        /// StartActivityForResult から戻った際にコールされる
        /// </summary>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        private void OnActivityResult(Result resultCode, Intent data)
        {
            // Results arriving with no pending callback are ignored.
            if (this.mCallback != null)
            {
                var songIds = new List<string>();

                // A cancelled pick or missing data still calls back, with an empty list.
                if (resultCode == Result.Ok && data != null)
                {
                    // A single selection arrives in Data. Otherwise the URIs are read from
                    // ClipData; if both are null, the ClipData access throws.
                    if (data.Data != null)
                    {
                        Android.Net.Uri uri = data.Data;
                        songIds.Add(uri.ToString());
                    }
                    else
                    {
                        // Multi-select results put one URI per ClipData item. Items without a URI
                        // are skipped.
                        ClipData clipData = data.ClipData;
                        for (int i = 0; i < clipData.ItemCount; i++)
                        {
                            Android.Net.Uri uri = clipData.GetItemAt(i).Uri;
                            if (uri != null)
                            {
                                songIds.Add(uri.ToString());
                            }
                        }
                    }
                }
                // 呼び出し側へ処理を戻す
                this.mCallback.OnMusicPicked(songIds);
                // Cleared after delivery so each pick reaches its callback exactly once.
                this.mCallback = null;
            }
        }

        public void LunchShare(string aTitle, string aSharedTextForTargetTime)
        {
            // Builds a plain-text share chooser from the current MainActivity. No storage
            // permission is involved because only text is shared.
            ShareCompat.IntentBuilder lIntentBuilder = ShareCompat.IntentBuilder.From(Xamarin.Forms.Forms.Context as MainActivity);    // Doesn't Require Permission
                                                                                                                                             // ReadExternalStorage or WriteExternalStorage.

            lIntentBuilder.SetChooserTitle(aTitle);     // Required.
            lIntentBuilder.SetType("text/plain");       // Required.
            lIntentBuilder.SetText(aSharedTextForTargetTime);
            lIntentBuilder.StartChooser();      // Starts Share Activity.
        }

        public void OpenCasioWatchApp()
        {
            string packageName = "com.dordario.watchplus";
            string componentName = "com.dordario.watchplus.activity.MainActivity";

            // If the package is installed, its launcher activity is started explicitly by class
            // name.
            if (IsInstalledApp(packageName))
            {
                Intent intent = new Intent(Intent.ActionMain);
                intent.SetFlags(ActivityFlags.NewTask);
                intent.AddCategory(Intent.CategoryLauncher);
                // An explicit package and class name targets that app's main activity directly,
                // without a chooser.
                intent.SetClassName(packageName, componentName);

                Xamarin.Forms.Forms.Context.StartActivity(intent);

                App.Model.SetWatchSettingMode();
            }
            else
            {
                try
                {
                    // Tries the store app's market: URI first.
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + packageName));
                    Xamarin.Forms.Forms.Context.StartActivity(intent);

                    App.Model.SetWatchSettingMode();
                }
                catch (ActivityNotFoundException)
                {
                    // When no activity handles the market: scheme, the web store page for the same
                    // package is opened instead.
                    Intent intent = new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=" + packageName));
                    Xamarin.Forms.Forms.Context.StartActivity(intent);

                    App.Model.SetWatchSettingMode();
                }
            }
        }

        private bool IsInstalledApp(string packageName)
        {
            PackageManager pm = Xamarin.Forms.Forms.Context.PackageManager;

            try
            {
                // GetPackageInfo throws NameNotFoundException for an absent package, which the
                // catch below turns into false.
                PackageInfo packageInfo = pm.GetPackageInfo(packageName, PackageInfoFlags.Activities);
                if (packageInfo != null)
                {
                    return true;
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
                // NOP
            }

            // Reached when the package is absent or the lookup returns null.
            return false;
        }

        Task<string> IDependencyUtils.TrimImage(string srcImageResource, int left, int top, int width, int height, string dstFilename)
        {
            // Crops a rectangle from a bundled image inside Task.Run and writes it as a PNG to the
            // private drawing_cache directory, returning the file's absolute path.
            return Task.Run(async ()=>
            {
                Android.Content.Context context = Application.Context;
                var file = new File(context.GetDir("drawing_cache", FileCreationMode.Private), dstFilename);
                string absoluteFilepath = file.AbsolutePath;

                var fileImageSource = new FileImageSource { File = srcImageResource };
                var image = await CreateBitmap(context, fileImageSource);

                // 端末の Density を考慮して座標とサイズを調整する
                double density = Application.Context.Resources.DisplayMetrics.Density;
                // The rectangle is given in dp and converted to pixels with truncation. For
                // example, left 10, top 20, width 50, height 40 at density 2.75 become 27, 55, 137
                // and 110 px.
                left = (int)(left * density);
                top = (int)(top * density);
                width = (int)(width * density);
                height = (int)(height * density);

                // The output bitmap is exactly the scaled crop size and starts transparent.
                Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                Canvas canvas = new Canvas(bitmap);
                // The source rectangle spans left..left+width and top..top+height. Any part
                // outside the source image draws nothing and stays transparent.
                Rect rectSrc = new Rect(left, top, left + width, top + height);
                Rect rectDst = new Rect(0, 0, width, height);

                // With equal source and destination sizes, the copy is one-to-one without scaling.
                canvas.DrawBitmap(image, rectSrc, rectDst, null);

                using (FileStream outputStream = new FileStream(absoluteFilepath, FileMode.Create))
                {
                    bitmap.Compress(Bitmap.CompressFormat.Png, 100, outputStream);
                }
                image?.Recycle();
                image?.Dispose();

                bitmap?.Recycle();
                bitmap?.Dispose();
                bitmap = null;

                return absoluteFilepath;
            });
        }

        /// <summary>
        /// PermissionsUtils の呼び出しを追加
        /// Manifest の追加と合わせて、運用担当さんが required項目で提案していた項目の追加を行う
        /// </summary>
        public void RequestAppPermissions()
        {
            // Runtime permission requests exist only from Android M onward. Earlier versions do
            // nothing here.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Fine-location state is recorded before the request so the callback can detect a
                // change.
                bool beforeLocationGranted =
                    ContextCompat.CheckSelfPermission((MainActivity)Xamarin.Forms.Forms.Context, Manifest.Permission.AccessFineLocation)
                         == Android.Content.PM.Permission.Granted;
                var activity = Xamarin.Forms.Forms.Context as MainActivity;
                // MainActivity.RequestPermissions runs the lambda when the request completes.
                activity.RequestPermissions(()=>
                {
                    var locationGranted = ContextCompat.CheckSelfPermission(activity,Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted;
                    // GTSManager's update starts only on a transition from not granted to granted.
                    // Calls where location was already granted do not restart it.
                    if(!beforeLocationGranted && locationGranted)
                    {
                        GTSManager.Instance.StartUpdate();
                    }
                });
            }
        }

        public bool IsEnableLunchDemoModePage()
        {
            // The demo-mode page can open before Android M, or when the app may draw overlays.
            return (Build.VERSION.SdkInt < BuildVersionCodes.M || Settings.CanDrawOverlays(Xamarin.Forms.Forms.Context));
        }

        public void LunchPermissionPageForDemoMode(Action callback)
        {
            var activity = Xamarin.Forms.Forms.Context as MainActivity;
            var intent = new Intent(Settings.ActionManageOverlayPermission, Android.Net.Uri.Parse("package:" + activity.PackageName));
            // The callback runs whatever the result code, so the caller must re-check overlay
            // permission itself.
            activity.StartActivityForResult(intent, (result, resultIntent) =>
            {
                callback();
            });
        }

        public bool IsCalendarPermissions()
        {
            // https://developer.android.com/reference/android/Manifest.permission#ACCESS_FINE_LOCATION
            // Android M からは実行時のパーミッションチェックが必要な様子なので、
            // ContextLcompat.checkPermission()を追加
            // ただし、AndroidManifest.xml の targetSdkVersion="23" が必要
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
#pragma warning disable CS0219 // 変数 'lm' が割り当てられていますが、その値は使用されていません
                LocationManager lm = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
#pragma warning restore CS0219 // 変数 'lm' が割り当てられていますが、その値は使用されていません
                var readCalendarPermit = ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.ReadCalendar) == Android.Content.PM.Permission.Granted;
                var writeCalendarPermit = ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.WriteCalendar) == Android.Content.PM.Permission.Granted;
                // Both read and write calendar permissions must be granted. Either one missing
                // returns false.
                if (readCalendarPermit && writeCalendarPermit)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        public bool IsNotDeterminedCalendarPermissions()
        {
            // Always false on Android.
            return false;
        }

        public void RequestCalendarPermissions(Action aCallback)
        {
            var activity = Xamarin.Forms.Forms.Context as MainActivity;
            // The callback is invoked from MainActivity's completion delegate, after the calendar
            // permission request finishes.
            activity.RequestCalendarPermissions(()=>
            {
                aCallback();
            });
        }

        public void RequestSyncCalendarForScheduleTimerAccounts()
        {
            MyLogger.Debug("DependencyUtilsImpl", "RequestSyncCalendarForScheduleTimerAccounts()");
            var accounts = ScheduleTimerManager.Instance.GetCurrentAccounts();
            foreach (var account in accounts)
            {
                // Each schedule-timer account is treated as a Google account type for the calendar
                // sync request.
                var androidAccount = new Account(account.AccountName, "com.google");
                // Requests a one-time sync with empty extras for that account on the calendar
                // provider's authority.
                ContentResolver.RequestSync(new SyncRequest.Builder().SyncOnce().SetExtras(new Bundle()).SetSyncAdapter(androidAccount, CalendarContract.Authority).Build());
                MyLogger.Debug("DependencyUtilsImpl", "  RequestSync(" + account.AccountName + ")");
            }
        }

        double IDependencyUtils.GetSplashScreenHeight()
        {
            Android.Content.Context context = Application.Context;
            float density = context.Resources.DisplayMetrics.Density;

            // JavaCast is needed because GetSystemService returns a Java object that must be cast
            // to the bound IWindowManager interface.
            var wm = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            Display display = wm.DefaultDisplay;
            Point size = new Point();
            // GetRealSize includes system bars, so the height is the full physical screen.
            display.GetRealSize(size);

            // Converts pixels to dp. For example, 2400 px at density 3 is 800 dp.
            return size.Y / density;
        }

        public void EnableCrashlytics()
        {
            // Only logs the call; it does not call EnableCrashlyticsImpl.
            MyLogger.Debug("DependencyUtilsImpl", "EnableCrashlytics()");
        }

        /// <summary>
        /// Conditional attribute: calls to this method are compiled only when the __CRASHLYTICS__
        /// symbol is defined.
        /// </summary>
        [System.Diagnostics.Conditional("__CRASHLYTICS__")]
        void EnableCrashlyticsImpl()
        {
            MyLogger.Debug("DependencyUtilsImpl", "EnableCrashlyticsImpl()");
            var context = Application.Context;
            // Initialises Crashlytics through Fabric, then has managed exceptions reported too.
            Fabric.Fabric.With(context, new Crashlytics.Crashlytics());
            Crashlytics.Crashlytics.HandleManagedExceptions(true);

            var powerManager = PowerManager.FromContext(context);
            // バッテリーセーバーの除外対象
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Battery-optimisation exemption exists from Android M. It is recorded as a custom
                // key for crash reports.
                bool isIgnoringBatteryOptimizations = powerManager.IsIgnoringBatteryOptimizations(context.PackageName);
                Crashlytics.Crashlytics.SetBool("IsIgnoringBatteryOptimizations", isIgnoringBatteryOptimizations);
            }
            // バックグラウンドでの通信制限
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                var activityManager = context.GetSystemService(Context.ActivityService) as ActivityManager;
                // Background restriction exists from Android P and is recorded the same way.
                Crashlytics.Crashlytics.SetBool("IsBackgroundRestricted", activityManager.IsBackgroundRestricted);
            }
        }

        public void SendCrashlyticsLogException(Exception e)
        {
        }

        /// <summary>
        /// 時刻補正したときの詳細ダイアログを表示
        /// </summary>
        public void ShowTimeAdjustmentCheckDialog(bool isTimeAdjustmentNormal)
        {
            var title = AppResources.an_operating_check_of_the_auto_time_adjustment_function_was_performed;
            var body = AppResources.the_auto_time_adjustment_function_is_working_normally_on_all_registered_watches;
            if (!isTimeAdjustmentNormal)
            {
                // When any watch is outside the normal state, the body becomes the warning text
                // followed by the tap prompt.
                body = AppResources.more_than_3_days_have_passed_on_some_of_the_watches_since_the_last_successful_auto_time_adjustment + AppResources.tap_to_confirm;
            }

            // The dialog is not cancelable, so one of its two buttons must be chosen. The negative
            // "check" button opens the settings tab through the shared model.
            Android.App.AlertDialog TimeAdjustmentCheckDialog = new Android.App.AlertDialog.Builder(Xamarin.Forms.Forms.Context)
                .SetTitle(title)
                .SetMessage(body)
                .SetCancelable(false)
                .SetNegativeButton(AppResources.check, (senderAlert, args) =>
                {
                    // 設定タブ（Android）に切替えて指針位置調整しますレビュー計測のため「確認する」選択を設定タブへ遷移するように修正。
                    App.Model.GotoSettingByClick();
                })
                .SetPositiveButton(AppResources.ok, (senderAlert, args) =>
                {
                    // A store review dialog is offered only after OK on a normal result, and only
                    // when StoreCommentDialog allows it.
                    if (isTimeAdjustmentNormal && StoreCommentDialog.IsShouldShowStoreCommentDiolagForAndroidByTimeAdjust(true))
                    {
                        StoreCommentDialogRenderer.NativeStoreCommentDialog storeCommentDialog = new StoreCommentDialogRenderer.NativeStoreCommentDialog(Xamarin.Forms.Forms.Context);

                        storeCommentDialog.ShowAlterDialog();
                    }
                })
                .Create();

            // The listener's action is empty. The listener restyles the buttons as the dialog
            // appears.
            TimeAdjustmentCheckDialog.SetOnShowListener(new OnShowListener(() =>
            {
            }));
            TimeAdjustmentCheckDialog.Show();

            // Show does not block, so this flag is cleared as soon as the dialog is displayed, not
            // when it is dismissed.
            App.Model.IsBackFromTimeAdjustment = false;
        }

        /// <summary>
        /// 時刻補正で実施した時刻補正で針位置の不一致が起きた場合に表示するダイアログを表示
        /// </summary>
        public void ShowTimeAdjustmentTimeResolveDialog()
        {
            var body = AppResources.the_hand_position_may_be_misaligned_due_to_magnetism_connect_the_watch_and_check_by_adjusting_the_home_positions;

            // The title is empty and only a positive button is provided, which just dismisses.
            Android.App.AlertDialog TimeAdjustmentTimeResolveDialog = new Android.App.AlertDialog.Builder(Xamarin.Forms.Forms.Context)
                .SetTitle("")
                .SetMessage(body)
                .SetCancelable(false)
                .SetPositiveButton(AppResources.ok, (senderAlert, args) =>
                {
                })
                .Create();

            // Applies the same button colour and no-caps styling as the check dialog.
            TimeAdjustmentTimeResolveDialog.SetOnShowListener(new OnShowListener(() =>
            {
            }));
            TimeAdjustmentTimeResolveDialog.Show();
        }

        /// <summary>
        /// アプリレビュー表示
        /// </summary>
        public void ShowStoreCommentDialog()
        {
            // 時刻補正成功ダイアログの表示完了
            if (AppSettings.Instance.TimeAdjustmentIsShow)
            {
                // Shows the review dialog only when TimeAdjustmentIsShow is set.
                StoreCommentDialogRenderer.NativeStoreCommentDialog storeCommentDialog = new StoreCommentDialogRenderer.NativeStoreCommentDialog(Xamarin.Forms.Forms.Context);

                storeCommentDialog.ShowAlterDialog();

                // The flag is cleared after showing so the review dialog appears once per setting
                // of the flag.
                AppSettings.Instance.TimeAdjustmentIsShow = false;
            }
        }

        /// <summary>
        /// ダイアログの非同期OKボタン用クラス
        /// </summary>
        sealed class OnShowListener : Java.Lang.Object, Android.Content.IDialogInterfaceOnShowListener
        {
            /// <summary>
            /// The action runs at the start of each OnShow, before the buttons are styled.
            /// </summary>
            readonly System.Action action;

            public OnShowListener(System.Action action)
            {
                this.action = action;
            }

            /// <summary>
            /// Inherits Java.Lang.Object because Xamarin.Android requires that for implementing a
            /// Java interface.
            /// </summary>
            public void OnShow(Android.Content.IDialogInterface dialog)
            {
                // Runs the action, then gives both positive and negative buttons an RGB(0, 201,
                // 87) text colour and turns off all-caps.
                action();
                ((Android.App.AlertDialog)dialog).GetButton((int)Android.Content.DialogButtonType.Positive).SetTextColor(Android.Graphics.Color.Rgb(0, 201, 87));
                ((Android.App.AlertDialog)dialog).GetButton((int)Android.Content.DialogButtonType.Negative).SetTextColor(Android.Graphics.Color.Rgb(0, 201, 87));

                // ボタンテキスト(OK/キャンセル)を非常時クォート
                ((Android.App.AlertDialog)dialog).GetButton((int)Android.Content.DialogButtonType.Positive).SetAllCaps(false);
                ((Android.App.AlertDialog)dialog).GetButton((int)Android.Content.DialogButtonType.Negative).SetAllCaps(false);
            }
        }


        public void ExportEventLogs(DateTime fromDate, DateTime toDate, string prefix, Func<CasioEventLog, bool> filter, Action aOnFinished)
        {
            // Only one export callback is kept. A second export started before the first finishes
            // replaces it.
            mOnFinishedExport = aOnFinished;

            ICasioEventLogger logger = CasioEventLoggerUtil.GetLogger();
            // The handler is attached before the export call so the completion event has a
            // listener, and it detaches itself when it fires.
            logger.LogExported += Logger_LogExported;

            var eventLog = new CasioEventLog();
            eventLog.Source = "EDIFICE_DenpendencyUtilsImpl";
            eventLog.Target = "none";
            eventLog.Info["mthd"] = "ExportEventLogs";
            logger.AddEventLog(eventLog);

            // Exports go to the device's public Downloads directory.
            File downloadDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads);

            string folderPath = downloadDir.AbsolutePath;
            // Completion is reported through LogExported, not through this call's return.
            logger.ExportLogs(fromDate, toDate, folderPath, prefix, filter);
        }

        /// <summary>
        /// Set by ExportEventLogs and cleared by Logger_LogExported after it fires once.
        /// </summary>
        Action mOnFinishedExport = null;
        private void Logger_LogExported(string filePath, CasioEventLoggerError error)
        {
            // Unsubscribes first, so later exports do not fire this handler twice.
            CasioEventLoggerUtil.GetLogger().LogExported -= Logger_LogExported;

            // The completion callback runs whether or not the export succeeded.
            mOnFinishedExport?.Invoke();
            mOnFinishedExport = null;

            // Only a successful export is shared.
            if (error == CasioEventLoggerError.Success)
            {
                var context = Xamarin.Forms.Forms.Context;
                var intent = new Intent(Intent.ActionSend);
                using (File exportedFile = new File(filePath))
                {
                    // The authority string is the package name followed by ".fileprovider". It
                    // must match the FileProvider declared for the app, or GetUriForFile throws.
                    var uri = FileProvider.GetUriForFile(context, context.PackageName + ".fileprovider", exportedFile);

                    intent.PutExtra(Intent.ExtraStream, uri);
                    intent.SetType("application/zip");
                    context.StartActivity(intent);
                }
            }
        }

        public void LoadEventLogs(DateTime fromDate, DateTime toDate, string prefix, Func<CasioEventLog, bool> filter = null)
        {
            ICasioEventLogger logger = CasioEventLoggerUtil.GetLogger();
            // Subscribes before loading. The handler removes itself when the load result arrives.
            logger.LogLoaded += Logger_LogLoaded;

            var eventLog = new CasioEventLog();
            eventLog.Source = "EDIFICE_DenpendencyUtilsImpl";
            eventLog.Target = "none";
            eventLog.Info["mthd"] = "LoadEventLogs";
            logger.AddEventLog(eventLog);

            logger.LoadLogs(fromDate, toDate, prefix, filter);
        }

        private void Logger_LogLoaded(string log, CasioEventLoggerError error)
        {
            // Unsubscribes first, so each load fires this handler only once.
            CasioEventLoggerUtil.GetLogger().LogLoaded -= Logger_LogLoaded;

            // On success, the loaded log text is offered through a plain-text share intent.
            // Failures show nothing.
            if (error == CasioEventLoggerError.Success)
            {
                var intent = new Intent(Intent.ActionSend);
                intent.SetType("text/plain");
                intent.PutExtra(Intent.ExtraText, log);
                Xamarin.Forms.Forms.Context.StartActivity(intent);
            }
        }

        public void SendTextToShare(string aText)
        {
            // Starts a bare ACTION_SEND with plain text from the Forms context, without a chooser.
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, aText);
            Xamarin.Forms.Forms.Context.StartActivity(intent);
        }

        /// <summary>
        /// Builds a plain-text report in fixed sections: summary, device information, settings,
        /// Bluetooth, status, permissions, app settings and registered watches. It reads every
        /// value at call time.
        /// </summary>
        public string GetDiagnosticText()
        {
            var builder = new StringBuilder();

            Context context = Xamarin.Forms.Forms.Context;
            PackageManager pm = context.PackageManager;
            // The MetaData and Permissions flags are requested together, though only the version
            // fields are read from this result.
            PackageInfo pi = pm.GetPackageInfo(context.PackageName, PackageInfoFlags.MetaData | PackageInfoFlags.Permissions);
            string applicationName = context.ApplicationInfo.LoadLabel(pm);

#pragma warning disable CS0618 // 型またはメンバーが旧型式です
            // VersionCode is deprecated from Android P, so LongVersionCode is used there and the
            // old field below P.
            var appVersionCode = Build.VERSION.SdkInt < BuildVersionCodes.P ? pi.VersionCode.ToString() : pi.LongVersionCode.ToString();
#pragma warning restore CS0618 // 型またはメンバーが旧型式です

            IList<string> supportedAbis = Build.SupportedAbis;

            ActivityManager actMgr = context.GetSystemService(Context.ActivityService) as ActivityManager;
            var memInfo = new ActivityManager.MemoryInfo();
            actMgr.GetMemoryInfo(memInfo);
            // 1048576 is 2^20, so byte counts become whole megabytes with truncation. For example,
            // 3,000,000,000 bytes becomes 2861 MB.
            var totalMem = memInfo.TotalMem / 1048576L;
            var availableMem = memInfo.AvailMem / 1048576L;
            var threshold = memInfo.Threshold / 1048576L;

            Java.Lang.Runtime runtime = Java.Lang.Runtime.GetRuntime();
            var maxMem = runtime.MaxMemory() / 1048576L;
            var runtimeTotalMem = runtime.TotalMemory() / 1048576L;
            var freeMem = runtime.FreeMemory() / 1048576L;

            IWindowManager windowManager = context.GetSystemService(Context.WindowService) as IWindowManager;

            var realSize = new Point();
            var realMetrics = new DisplayMetrics();
            if (windowManager != null)
            {
                Display display = windowManager.DefaultDisplay;

                display.GetRealSize(realSize);
                display.GetRealMetrics(realMetrics);
            }

            // System bar heights are looked up by resource name. A missing resource id of 0
            // reports 0 px.
            int statusBarResourceId = context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            int statusBarHeight = statusBarResourceId > 0 ? context.Resources.GetDimensionPixelSize(statusBarResourceId) : 0;

            int navigationBarResourceId = context.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            int navigationBarHeight = navigationBarResourceId > 0 ? context.Resources.GetDimensionPixelSize(navigationBarResourceId) : 0;

            // Airplane mode is read as a system setting integer. Any non-zero value means on.
            var isAirplaneModeOn = Settings.System.GetInt(context.ContentResolver, Settings.System.AirplaneModeOn, 0) != 0;

            PowerManager powerManager = PowerManager.FromContext(context);

            Java.Util.Locale javaLocale = Java.Util.Locale.Default;

            Thread thread = Thread.CurrentThread;

            BluetoothAdapter btAdapter = BluetoothAdapter.DefaultAdapter;
            BluetoothManager btManager = context.GetSystemService(Context.BluetoothService) as BluetoothManager;
            // Lists GATT devices in any of the four connection states, not only connected ones.
            var connectedBtDevices = btManager.GetDevicesMatchingConnectionStates(ProfileType.Gatt, new int[] { (int)ProfileState.Connected, (int)ProfileState.Connecting, (int)ProfileState.Disconnected, (int)ProfileState.Disconnecting });

            var intentFilterBattery = new IntentFilter(Intent.ActionBatteryChanged);
            // Registering a null receiver for the sticky battery broadcast returns the last
            // battery intent without keeping any receiver registered.
            Intent intentBattery = context.RegisterReceiver(null, intentFilterBattery);
            int batteryStatus = intentBattery.GetIntExtra("level", -1);
            int batteryScale = intentBattery.GetIntExtra("scale", -1);
            // Percentage is level * 100 / scale in float. For example, level 45 with scale 50
            // gives 90.
            var percentBattery = batteryStatus * 100 / (float)batteryScale;

            string internalPath = Android.OS.Environment.DataDirectory.Path;
            var statFs = new StatFs(internalPath);

            // Total and available storage are block size times block count, divided down to MB.
            var totalStorage = (statFs.BlockSizeLong * statFs.BlockCountLong) / 1048576L;
            var availableStorage = (statFs.BlockSizeLong * statFs.AvailableBlocksLong) / 1048576L;

            // 1073741824 is 2^30. A volume under 1 GB gives 0 here, which selects the MB line in
            // the report.
            var totalStorageGB = (statFs.BlockSizeLong * statFs.BlockCountLong) / 1073741824L;
            var availableStorageGB = (statFs.BlockSizeLong * statFs.AvailableBlocksLong) / 1073741824L;

            var connMgr = context.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
            var activeNetworks = new List<Network>();
            // Counts networks that both offer internet and are validated as actually reaching it.
            // Null networks or missing capabilities are skipped.
            foreach(var network in connMgr.GetAllNetworks())
            {
                if(network == null)
                {
                    continue;
                }

                // https://developer.android.com/reference/android/net/NetworkCapabilities#NET_CAPABILITY_INTERNET
                // https://developer.android.com/reference/android/net/NetworkCapabilities#NET_CAPABILITY_VALIDATED
                var networkCapabilities = connMgr.GetNetworkCapabilities(network);
                if(networkCapabilities == null)
                {
                    continue;
                }

                if (networkCapabilities.HasCapability(NetCapability.Internet) && networkCapabilities.HasCapability(NetCapability.Validated))
                {
                    activeNetworks.Add(network);
                }
            }

            // Online means at least one network passed both capability checks.
            var isOnline = activeNetworks.Count > 0;

            // Permissions listed in the report, checked in this order.
            var permissionList = new string[]
            {
                "android.permission.BLUETOOTH",
                "android.permission.BLUETOOTH_ADMIN",
                "android.permission.ACCESS_FINE_LOCATION",
                "android.permission.ACCESS_COARSE_LOCATION",
                "android.permission.READ_EXTERNAL_STORAGE",
                "android.permission.WRITE_EXTERNAL_STORAGE",
                "android.permission.SYSTEM_ALERT_WINDOW",
                "android.permission.READ_CALENDAR",
                "android.permission.WRITE_CALENDAR",
            };

            // Summary
            builder.AppendLine("=== Summary ===");
            builder.Append(applicationName).Append(' ')
                .Append(pi.VersionName).Append(" / ")
                .Append(appVersionCode)
                .AppendLine();
            builder.Append(Build.Manufacturer).Append(' ')
                .Append(Build.Model)
                .Append("(Android ").Append(Build.VERSION.Release).AppendLine(")");
            builder.AppendLine(GetDiagnosticTextForSummaryOfBLE());
            builder.AppendLine(GetDiagnosticTextForSummaryOfLocation());
            builder.AppendLine(GetDiagnosticTextForSummaryOfPermission());
            builder.AppendLine(GetDiagnosticTextForSummaryOfPowerSaving());
            builder.AppendLine();

            // Device Information
            builder.AppendLine("=== Device Information ===");
            builder.Append("Build: ").AppendLine(Build.Display);
            // Assumes at least one supported ABI. The second line is blank on single-ABI devices.
            builder.Append("ABI1: ").AppendLine(supportedAbis[0]);
            builder.Append("ABI2: ").AppendLine((supportedAbis.Count >= 2) ? supportedAbis[1] : "");
            builder.AppendLine("---");
            builder.Append("MemoryInfo.TotalMem: ").Append(totalMem).AppendLine(" MB");
            builder.Append("MemoryInfo.AvailMem: ").Append(availableMem).AppendLine(" MB");
            builder.Append("MemoryInfo.Threshold: ").Append(threshold).AppendLine(" MB");
            builder.Append("Runtime.MaxMemory: ").Append(maxMem).AppendLine(" MB");
            builder.Append("ActivityManager.IsLowRamDevice: ").AppendLine(convertYesNo(actMgr.IsLowRamDevice));
            builder.AppendLine("---");
            builder.Append("Display.getRealSize(W): ").Append(realSize.X).AppendLine(" px");
            builder.Append("Display.getRealSize(H): ").Append(realSize.Y).AppendLine(" px");
            builder.Append("DisplayMetrics.widthPixels: ").Append(realMetrics.WidthPixels).AppendLine(" px");
            builder.Append("DisplayMetrics.heightPixels: ").Append(realMetrics.HeightPixels).AppendLine(" px");
            builder.Append("Statusbar Height: ").Append(statusBarHeight).AppendLine(" px");
            builder.Append("Navibar Height: ").Append(navigationBarHeight).AppendLine(" px");
            builder.AppendLine();

            // Device Settings
            builder.AppendLine("=== Device Settings ===");
            builder.Append("Airplane Mode: ").AppendLine(convertOnOff(isAirplaneModeOn));
            builder.Append("Power Save Mode: ").AppendLine(convertOnOff(powerManager.IsPowerSaveMode));
            builder.AppendLine("---");
            builder.Append("[Java] Locale: ").AppendLine("" + javaLocale);
            builder.Append("[Java] Locale Language: ").AppendLine(javaLocale.Language);
            builder.Append("[Java] Locale Country: ").AppendLine(javaLocale.Country);
            builder.Append("[.NET] CurrentCulture: ").AppendLine(thread.CurrentCulture?.Name);
            builder.Append("[.NET] CurrentUICulture: ").AppendLine(thread.CurrentUICulture?.Name);
            builder.AppendLine();

            // Bluetooth
            builder.AppendLine("=== Bluetooth ===");
            builder.Append("Bluetooth: ").AppendLine(convertAvailableUnavailable(pm.HasSystemFeature(PackageManager.FeatureBluetooth)));
            builder.Append("Bluetooth Low Energy: ").AppendLine(convertAvailableUnavailable(pm.HasSystemFeature(PackageManager.FeatureBluetoothLe)));
            builder.Append("Bluetooth On/Off: ").AppendLine(convertOnOff(btAdapter.IsEnabled));
            foreach (var connectedBtDevice in connectedBtDevices)
            {
                ProfileState connState = btManager.GetConnectionState(connectedBtDevice, ProfileType.Gatt);
                builder.Append("Connected Device: Addr=").Append(connectedBtDevice.Address)
                    .Append(", Name=").Append(connectedBtDevice.Name)
                    .Append(", BondState=").Append(connectedBtDevice.BondState)
                    .Append(", ConnectionState=").Append(connState)
                    .AppendLine();
            }
            builder.AppendLine();

            // Device Status
            builder.AppendLine("=== Device Status ===");
            // The # format rounds to a whole number. For example, 87.6 prints as 88.
            builder.Append("Battery: ").AppendFormat("{0:#}", percentBattery).AppendLine(" %");
            // GB is used when the volume is at least 1 GB; otherwise the figures are in MB.
            if (totalStorageGB > 0)
            {
                builder.Append("Storage(")
                    .Append(internalPath)
                    .Append("): ")
                    .Append(availableStorageGB).Append('/').Append(totalStorageGB)
                    .AppendLine(" GB Available");
            }
            else
            {
                builder.Append("Storage(")
                    .Append(internalPath)
                    .Append("): ")
                    .Append(availableStorage).Append('/').Append(totalStorage)
                    .AppendLine(" MB Available");
            }
            builder.Append("Internet: ").AppendLine(convertAvailableUnavailable(isOnline));
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                builder.Append("IsDeviceIdleMode: ").AppendLine(convertOnOff(powerManager.IsDeviceIdleMode));
            }
            builder.Append("IsInteractive: ").AppendLine(convertOnOff(powerManager.IsInteractive));
            builder.AppendLine("---");
            builder.Append("MemoryInfo.LowMemory: ").AppendLine(convertYesNo(memInfo.LowMemory));
            builder.Append("Runtime.TotalMemory: ").Append(runtimeTotalMem).AppendLine(" MB");
            builder.Append("Runtime.FreeMemory: ").Append(freeMem).AppendLine(" MB");
            builder.AppendLine();

            // App Permissions
            builder.AppendLine("=== App Permissions ===");
            foreach (var permission in permissionList)
            {
                var result = ContextCompat.CheckSelfPermission(context, permission);
                // Overlay access is not reported through CheckSelfPermission, so CanDrawOverlays
                // decides its granted state instead.
                if (permission == "android.permission.SYSTEM_ALERT_WINDOW")
                {
                    result = Settings.CanDrawOverlays(context) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
                }
                builder.Append(permission).Append(": ").AppendLine("" + result);
            }
            builder.AppendLine();

            // App Settings
            builder.AppendLine("=== App Settings ===");
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                builder.Append("IsIgnoringBatteryOptimizations: ").AppendLine(convertYesNo(powerManager.IsIgnoringBatteryOptimizations(context.PackageName)));
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                builder.Append("IsBackgroundRestricted: ").AppendLine(convertYesNo(actMgr.IsBackgroundRestricted));
            }
            else
            {
                builder.AppendLine("IsBackgroundRestricted: N/A");
            }
            builder.AppendLine();

            // Registered Watches
            builder.AppendLine("=== Registered Watches ===");
            try
            {
                // Lists each registered watch with model, identifier and last update time. The
                // currently connecting watch also gets connection kind and battery level.
                if (BLEManager.Instance.RegisteredWatches.Count > 0)
                {
                    ConnectingWatch cw = BLEManager.Instance.ConnectingWatch;
                    foreach (RegisteredWatch w in BLEManager.Instance.RegisteredWatches)
                    {
                        // The stored time is shifted forward by the watch's TimeZone in minutes,
                        // for example +540 is 9 hours. It is then printed with invariant month
                        // names.
                        DateTime dt = w.LastUpdatedTime.AddMinutes(w.HTCityTimeInfo.TimeZone);
                        string lastUpdateTime = dt.ToString("MMM.dd,yyyy H:mm", CultureInfo.InvariantCulture);

                        builder.Append("--- ").Append(w.NickName).AppendLine(" ---");
                        builder.Append("ModelName: ").AppendLine(w.ModelName);
                        builder.Append("Identifier: ").AppendLine(w.Identifier);
                        builder.Append("LastUpdatedTime: ").AppendLine(lastUpdateTime);
                        foreach (WatchDisplayData d in w.DisplayDataList)
                        {
                            // Only the first display entry whose title contains "Air Data" is
                            // printed for each watch.
                            if (d.Title.Contains("Air Data"))
                            {
                                builder.Append("Watch Data: ").AppendLine(d.Title);
                                builder.AppendLine(d.Contents);
                                break;
                            }
                        }

                        // Connection details appear only for the registered watch whose identifier
                        // matches the connecting watch.
                        if ((cw != null) && (cw.Identifier == w.Identifier))
                        {
                            builder.Append("KindOfConnection: ").Append(cw.KindOfConnection).AppendLine();
                            builder.Append("BatteryLevel: ").Append(cw.BatteryLevel).AppendLine();
                        }
                    }
                }
                else
                {
                    builder.AppendLine("none.");
                }
            }
            catch(NullReferenceException)
            {
                // A null anywhere in the watch data stops the listing. Lines already appended stay
                // in the report, followed by this marker.
                builder.AppendLine("none. (Null)");
            }

            return builder.ToString();
        }

        private string GetDiagnosticTextForSummaryOfBLE()
        {
            var builder = new StringBuilder("BLE: ");

            PackageManager pm = Xamarin.Forms.Forms.Context.PackageManager;
            BluetoothAdapter btAdapter = BluetoothAdapter.DefaultAdapter;

            // Reports the first failing check in order: Bluetooth hardware, BLE support, adapter
            // enabled. OK only when all three pass.
            if (!pm.HasSystemFeature(PackageManager.FeatureBluetooth))
            {
                builder.Append("NG(Bluetooth is not available)");
            }
            else if (!pm.HasSystemFeature(PackageManager.FeatureBluetoothLe))
            {
                builder.Append("NG(BLE is not available)");
            }
            else if (!btAdapter.IsEnabled)
            {
                builder.Append("NG(Bluetooth is not enabled)");
            }
            else
            {
                builder.Append("OK");
            }

            return builder.ToString();
        }

        private string GetDiagnosticTextForSummaryOfLocation()
        {
            var builder = new StringBuilder("Location: ");

            Context context = Xamarin.Forms.Forms.Context;
            PackageManager pm = context.PackageManager;
            LocationManager lm = context.GetSystemService(Context.LocationService) as LocationManager;

            bool isLocationEnabled = false;
            // From Android P the LocationManager flag is used. Earlier versions read the location
            // mode setting, where 0 means off.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                isLocationEnabled = lm.IsLocationEnabled;
            }
            else
            {
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
                isLocationEnabled = Settings.Secure.GetInt(context.ContentResolver, Settings.Secure.LocationMode, 0) != 0;
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
            }

            // Checks run in a fixed order, and only the first failure is reported. Hardware checks
            // come before permissions, and permissions before the enabled switch.
            if (!pm.HasSystemFeature(PackageManager.FeatureLocation))
            {
                builder.Append("NG(Location is not available)");
            }
            else if (!pm.HasSystemFeature(PackageManager.FeatureLocationGps))
            {
                builder.Append("NG(GPS Location is not available)");
            }
            else if (!pm.HasSystemFeature(PackageManager.FeatureLocationNetwork))
            {
                builder.Append("NG(Network Location is not available)");
            }
            else if (context.CheckSelfPermission(Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
            {
                builder.Append("NG(AccessFineLocation is not granted)");
            }
            else if (context.CheckSelfPermission(Manifest.Permission.AccessCoarseLocation) != Android.Content.PM.Permission.Granted)
            {
                builder.Append("NG(AccessCoarseLocation is not granted)");
            }
            else if (!isLocationEnabled)
            {
                builder.Append("NG(Location is not enabled)");
            }
            else
            {
                // When everything passes, the report lists the providers currently enabled,
                // separated by commas.
                builder.Append("OK(").Append(string.Join(",", lm.GetProviders(true))).Append(")");
            }

            return builder.ToString();
        }

        private string GetDiagnosticTextForSummaryOfPermission()
        {
            var builder = new StringBuilder("Permission: ");

            Context context = Xamarin.Forms.Forms.Context;

            // Storage permissions are checked before calendar permissions, and only the first
            // missing one is named.
            if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                builder.Append("NG(ReadExternalStorage is not granted)");
            }
            else if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                builder.Append("NG(WriteExternalStorage is not granted)");
            }
            else if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadCalendar) != Android.Content.PM.Permission.Granted)
            {
                builder.Append("NG(ReadCalendar is not granted)");
            }
            else if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.WriteCalendar) != Android.Content.PM.Permission.Granted)
            {
                builder.Append("NG(WriteCalendar is not granted)");
            }
            else
            {
                builder.Append("OK");
            }

            return builder.ToString();
        }

        private string GetDiagnosticTextForSummaryOfPowerSaving()
        {
            var builder = new StringBuilder("Power Saving: ");

            Context context = Xamarin.Forms.Forms.Context;
            PowerManager powerManager = PowerManager.FromContext(context);
            ActivityManager actMgr = context.GetSystemService(Context.ActivityService) as ActivityManager;

            // Power-save mode is checked first, then battery-optimisation exemption from M onward,
            // then background restriction from P onward. The first hit is reported.
            if (powerManager.IsPowerSaveMode)
            {
                builder.Append("NG(IsPowerSaveMode)");
            }
            else if (Build.VERSION.SdkInt >= BuildVersionCodes.M && !powerManager.IsIgnoringBatteryOptimizations(context.PackageName))
            {
                builder.Append("NG(IsIgnoringBatteryOptimizations)");
            }
            else if (Build.VERSION.SdkInt >= BuildVersionCodes.P && actMgr.IsBackgroundRestricted)
            {
                builder.Append("NG(IsBackgroundRestricted)");
            }
            else
            {
                builder.Append("OK");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Maps a bool to the report's YES/NO wording. The two helpers below do the same for ON/OFF
        /// and Available/Unavailable.
        /// </summary>
        private static string convertYesNo(bool value)
        {
            return (value == false) ? "NO" : "YES";
        }

        private static string convertOnOff(bool value)
        {
            return (value == false) ? "OFF" : "ON";
        }

        private static string convertAvailableUnavailable(bool value)
        {
            return (value == false) ? "Unavailable" : "Available";
        }
    }
}
