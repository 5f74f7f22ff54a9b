/*
 * Builds a full-screen dimmed overlay with a 24-segment loading ring, a logo and a waiting label,
 * and plays a completion sequence before dismissing. The constructor lays out every view once and
 * starts the looping wait animation at once. Show attaches the overlay to a parent layout, blocks
 * navigation input and clears mAbort. RequestHide plays the completion timeline only while mAbort
 * is false, then invokes the caller's callback. AbortAnimation and OnCancel set mAbort again and
 * stop both named animations.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace EDIFICE
{
    //! ローディング用カバー
    public class LoadingOverlay : AbsoluteLayout, CASIO_UI_Kit.ICasioOverlay
    {
        /// <summary>
        /// Names under which the waiting loop and the completion sequence are committed on this
        /// view, so StartAnimation and AbortAnimation can stop either one by name.
        /// </summary>
        private static string ANIMATION_WAITING_HANDLE = "ANIMATION_WAITING_HANDLE";
        private static string ANIMATION_COMPLETE_HANDLE = "ANIMATION_COMPLETE_HANDLE";

        /// <summary>
        /// In milliseconds: the waiting loop is committed for 600000 ms (ten minutes) and ends
        /// after that unless it is aborted earlier.
        /// </summary>
        const uint ANIM_MAX_ROTATE_TIME = 600000;
        /// <summary>
        /// Total length in milliseconds of the completion timeline built by RequestHide; every step
        /// there is placed inside 0..2200.
        /// </summary>
        const uint ANIM_MAX_HIDE_TIME = 2200;

        /// <summary>
        /// Ring segment count; each segment is one image turned 15° further than the previous one,
        /// and mImage is sized by this count.
        /// </summary>
        const int IMAGE_NUM = 24;
        const uint CIRCLE_WIDTH = 125;
        const uint CIRCLE_HEIGHT = 125;
        /// <summary>
        /// Segment opacity is worked out on a 20..100 scale and divided by 100 when applied, so no
        /// segment drops below 0.2.
        /// </summary>
        const double ALPHA_MAX_RANGE = 100;
        const double ALPHA_MIN_RANGE = 20;

        // 処理が存在する親レイアウト
        AbsoluteLayout mParent;

        /// <summary>
        /// When null or empty, RequestHide skips the label swap and the waiting label stays as it
        /// is.
        /// </summary>
        public string CompletionMessage { get; set; }

        // ローディングのアニメイメージ
        CASIO_UI_Kit.CasioImage[] mImage
            = new CASIO_UI_Kit.CasioImage[IMAGE_NUM];

        // 処理が存在するナビゲーション
        CASIO_UI_Kit.CasioNavigationPage mNavigation;

        // ロゴ
        View mLogo;

        // ローディングのレイアウト
        AbsoluteLayout mLoadingLayout;

        // アニメーション（波紋）
        CASIO_UI_Kit.CasioImage mLoadingB;
        // アニメーション（完了マーク）
        CASIO_UI_Kit.CasioImage mLoadingC;

        /// <summary>
        /// Both labels share the same bounds, so only one should be visible at a time; they are
        /// switched by opacity.
        /// </summary>
        CASIO_UI_Kit.CasioLabel mLabelWait;
        CASIO_UI_Kit.CasioLabel mLabelComplete;

        // アニメーション中止フラグ
        bool mAbort = true;

        /// <summary>
        /// Evaluated on every access, so the constructor uses the navigation contents area as it is
        /// at construction time.
        /// </summary>
        private static double CONTENTS_AREA_HEIGHT => App.Model.Navigation.ContentsArea.Height - CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT;

        public LoadingOverlay ()
        {
            // Proportional bounds 0,0,1,1 make the overlay cover the whole parent it is added to.
            SetLayoutFlags( this, AbsoluteLayoutFlags.All );
            SetLayoutBounds( this, new Rectangle( 0, 0, 1, 1 ) );

            BackgroundColor = App.Model.AppTheme().GetBackgroundColor( AppTheme.COLOR_BACKGROUND_OVERLAY );

            // The ring centre sits 44% down the contents area, below the status bar. For example,
            // a status bar of 20 and a contents height of 620 give centerY = 20 + 600*0.44 = 284.
            // The ring top is then 284 - 62.5 = 221.5, and the label top is 284 + 62.5 + 30 =
            // 376.5.
            var centerY = CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT + CONTENTS_AREA_HEIGHT * 0.44;
            var tloadingh = centerY - CIRCLE_HEIGHT / 2.0;
            var _labelh = centerY + CIRCLE_HEIGHT / 2.0 + 30;
            // まっててねラベル
            mLabelWait = new CASIO_UI_Kit.CasioLabel()
            {
                AutomationId = "ATLabel_Wait",
                Text = Resx.AppResources.please_wait,
                FontSize = 13,
            };
            // XProportional with X 0.5 centres the label horizontally, while Y stays an absolute
            // offset.
            SetLayoutFlags( mLabelWait, AbsoluteLayoutFlags.XProportional );
            SetLayoutBounds( mLabelWait, new Rectangle( 0.5, _labelh, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );
            Children.Add( mLabelWait );

            mLabelComplete = new CASIO_UI_Kit.CasioLabel()
            {
                AutomationId = "ATLabel_Complete",
                FontSize = 13,
            };
            SetLayoutFlags( mLabelComplete, AbsoluteLayoutFlags.XProportional );
            SetLayoutBounds( mLabelComplete, new Rectangle( 0.5, _labelh, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );
            Children.Add( mLabelComplete );
            // Hidden until RequestHide fades it in where the waiting label was.
            mLabelComplete.Opacity = 0;

            mLogo = new CASIO_UI_Kit.CasioImage()
            {
                Source = "cmn_figure_logo_connect",
                Margin = new Thickness( 0, 0, 0, 0 ),
            };
            SetLayoutFlags( mLogo, AbsoluteLayoutFlags.XProportional );
            // A 56 by 56 logo placed 28 above centerY so that it is centred on the ring.
            SetLayoutBounds( mLogo, new Rectangle( 0.5, centerY - 28, 56, 56 ) );
            Children.Add( mLogo );


            // Holds the ring segments so RequestHide can fade the whole ring as one view.
            mLoadingLayout = new AbsoluteLayout();
            SetLayoutFlags( mLoadingLayout, AbsoluteLayoutFlags.XProportional ); // これを設定して、他の場所 で SetLayoutBounds を呼ぶと中央配置に出来る。
            SetLayoutBounds( mLoadingLayout, new Rectangle( 0.5, tloadingh, CIRCLE_WIDTH, CIRCLE_HEIGHT ) );
            Children.Add( mLoadingLayout );

            for( int i = 0; i < IMAGE_NUM; ++i )
            {
                // Integer division gives 15° steps, so rotations run from 15 to 360. Opacity rises
                // from (20 + 80/24)/100 ≈ 0.23 for i = 0 to 1.0 for i = 23, and is overwritten
                // once the loop animation ticks.
                mImage[i] = new CASIO_UI_Kit.CasioImage()
                {
                    Source = "cmn_figure_loading_connect",
                    Rotation = ( 360 / IMAGE_NUM ) * ( i + 1 ), // 0度以外開始
                    Opacity = ( ALPHA_MIN_RANGE + ( ( ( i + 1 ) / 24d) * ( ALPHA_MAX_RANGE - ALPHA_MIN_RANGE ) ) ) / ALPHA_MAX_RANGE,
                };
                // Segments are all placed at the container origin and stacked; they differ only in
                // rotation.
                SetLayoutFlags( mImage[i], AbsoluteLayoutFlags.None );
                SetLayoutBounds( mImage[i], new Rectangle( 0, 0, CIRCLE_WIDTH, CIRCLE_HEIGHT ) );
                mLoadingLayout.Children.Add( mImage[i] );
            }
            // 波紋
            mLoadingB = new CASIO_UI_Kit.CasioImage()
            {
                Source = "cmn_figure_loading_connect_anime",
                Opacity = 0,
            };
            // The ripple and the completion mark share the ring container's bounds, so they
            // overlay the ring exactly.
            SetLayoutFlags( mLoadingB, AbsoluteLayoutFlags.XProportional ); // これを設定して、他の場所 で SetLayoutBounds を呼ぶと中央配置に出来る。
            SetLayoutBounds( mLoadingB, new Rectangle( 0.5, tloadingh, CIRCLE_WIDTH, CIRCLE_HEIGHT ) );
            Children.Add( mLoadingB );

            // 完了マーク
            mLoadingC = new CASIO_UI_Kit.CasioImage()
            {
                Source = "cmn_figure_loading_connect_fix",
                Opacity = 0,
            };
            SetLayoutFlags( mLoadingC, AbsoluteLayoutFlags.XProportional ); // これを設定して、他の場所 で SetLayoutBounds を呼ぶと中央配置に出来る。
            SetLayoutBounds( mLoadingC, new Rectangle( 0.5, tloadingh, CIRCLE_WIDTH, CIRCLE_HEIGHT ) );
            Children.Add( mLoadingC );


            StartAnimation();
        }

        /// <summary>
        /// Cancels any sequence running under either name and resets the ripple and the completion
        /// mark to hidden. It then commits one animation, at a 20 ms frame rate, that drives every
        /// segment's opacity and the ripple rotation together.
        /// </summary>
        private void StartAnimation()
        {
            this.AbortAnimation( ANIMATION_WAITING_HANDLE );
            this.AbortAnimation( ANIMATION_COMPLETE_HANDLE );

            var anim = new Animation();

            mLoadingB.Scale = 1.2;
            mLoadingB.Opacity = 0;
            mLoadingC.Opacity = 0;

            double offset = 0;
            for( int i = 0; i < IMAGE_NUM; ++i )
            {
                // Segment i gets offset i, which sets where its brightness peak falls in the 0..24
                // cycle.
                offset = i;
                AddRotateAnim( anim, i, offset );
            }

            Action<double> circleRotateAnim = ( v ) =>
            {
                // Shifts the angle by 220° and wraps it; for example, v = 200 gives 60°.
                var anmval = ( v + 220 ) % 360;
                mLoadingB.Rotation = anmval;
            };
            AnimUtils.AddLoopAnimation( anim, circleRotateAnim, ANIM_MAX_ROTATE_TIME, 0, 1000, 1000, 0, 360, Easing.Linear );

            anim.Commit( this, ANIMATION_WAITING_HANDLE, 20, ANIM_MAX_ROTATE_TIME );
        }


        /// <summary>
        /// If aAnime is false, or the overlay was never shown or has been aborted (mAbort true),
        /// aFinish runs at once and nothing is animated. Otherwise the timeline runs in ms: 0–300
        /// the ring fades out while the ripple fades in and shrinks from 1.2 to 1; 500–900 the
        /// completion mark fades in; 1900–2200 the logo and the completion mark fade out.
        /// </summary>
        public void RequestHide( System.Action aFinish, bool aAnime = true )
        {
            // アニメーションしない場合・キャンセル要求がある場合は、Animationを実施しない
            if( !aAnime || mAbort )
            {
                aFinish?.Invoke();
                return;
            }

            uint _start = 0;
            uint _end = _start + ANIM_MAX_HIDE_TIME;
            const uint ANIMATION_DURATION = 300;


            #region アニメーション作成
            var anim = new Animation();

            #region 波動
            // 波紋の初期拡大率
            mLoadingB.Scale = 1.2;
            // ローディングを消して波紋を表示
            Action<double> image = ( v ) =>
            {
                mLoadingLayout.Opacity = v;
                mLoadingB.Opacity = 1-v;
            };
            AnimUtils.AddAnimation( anim, image, _end, _start, ANIMATION_DURATION, 1, 0, Easing.Linear );

            Action<double> loadingBScale = ( v ) =>
            {
                mLoadingB.Scale = v;
            };
            AnimUtils.AddAnimation( anim, loadingBScale, _end, _start, ANIMATION_DURATION, 1.2, 1, Easing.CubicOut );

            Action<double> loadingCOpacity = ( v ) =>
            {
                mLoadingC.Opacity = v;
            };
            // 完了マークは遅れて表示
            AnimUtils.AddAnimation( anim, loadingCOpacity, _end, _start + 500, 400, 0, 1, Easing.CubicIn );
            #endregion
            #region ラベル
            // With a message, the waiting label fades and rises 5 over 0–300, and the completion
            // label fades in over 500–800 while settling up from 5 below.
            if( !string.IsNullOrEmpty( CompletionMessage ) )
            {
                mLabelComplete.Text = CompletionMessage;

                Action<double> hideAnimWait = ( v ) =>
                {
                    mLabelWait.Opacity = 1-v;
                    mLabelWait.TranslationY = -5 * Easing.CubicOut.Ease( v );
                };
                AnimUtils.AddAnimation( anim, hideAnimWait, _end, _start, ANIMATION_DURATION, 0.0, 1.0, Easing.Linear );
                Action<double> comAnim = ( v ) =>
                {
                    mLabelComplete.Opacity = v;
                    mLabelComplete.TranslationY = 5 * ( 1 - Easing.CubicOut.Ease( v ) );
                };
                AnimUtils.AddAnimation( anim, comAnim, _end, _start + 500, ANIMATION_DURATION, 0.0, 1.0, Easing.Linear );
            }
            #endregion

            // From 1900 ms, each tick forces the ripple to 0 and fades the logo and the completion
            // mark together from 1 to 0, ending at _end.
            Action<double> logoAnim = ( v ) =>
            {
                mLogo.Opacity = v;
                mLoadingB.Opacity = 0;
                mLoadingC.Opacity = v;
            };
            AnimUtils.AddAnimation( anim, logoAnim, _end, _start + 1900, 300, 1, 0, Easing.Linear );

            // Runs when the 2200 ms completion commit ends; both of its arguments are ignored and
            // only aFinish is invoked.
            Action<double,bool> finish = ( v, b ) =>
            {
                aFinish?.Invoke();
            };
            #endregion

            // アニメーション開始
            anim.Commit( this, ANIMATION_COMPLETE_HANDLE, 20, _end, null, finish );
        }

        /// <summary>
        /// Sets one segment's opacity from a shared phase v that the loop sweeps over 0..24. The
        /// segment is brightest when v equals its offset and dims behind it. With offset 5: v = 5
        /// gives percent 0 and opacity 1.0; v = 11 gives percent 6*80/24 = 20, res 40 and opacity
        /// 0.6; from v = 17 until v wraps past 5 again, res is held at 0 and opacity at 0.2.
        /// </summary>
        void AddRotateAnim( Animation aAnimation, int aParts, double aOffsetVal )
        {
            var range = ( ALPHA_MAX_RANGE - ALPHA_MIN_RANGE );
            const double TABLE_SIZE = 24/* 1..24 */;

            Action<double> spotAnim = ( v ) =>
            {
                // Adding TABLE_SIZE before the modulo keeps the phase non-negative when v is below
                // the offset.
                var percent = ( (TABLE_SIZE - aOffsetVal+v) % TABLE_SIZE ) * range / TABLE_SIZE;
                // The factor 2 makes the fade reach the floor after half the cycle, 12 segments,
                // so the lit tail covers half the ring.
                var res = range - ( percent * 2 );
                var res2 = Math.Max( res, 0 ); // 0以下にならないように制御
                var opacityValue = res2 + ALPHA_MIN_RANGE;

                mImage[aParts].Opacity = opacityValue / ALPHA_MAX_RANGE;
            };
            AnimUtils.AddLoopAnimation( aAnimation, spotAnim, ANIM_MAX_ROTATE_TIME, 0, 1000, 1000, 0, TABLE_SIZE, Easing.Linear );
        }
        /// <summary>
        /// Only the first call after Show stops the animations. While mAbort is already true,
        /// including before Show, it returns without touching either animation.
        /// </summary>
        public void AbortAnimation()
        {
            if( mAbort )
            {
                return;
            }
            mAbort = true;

            // ローディングアニメーションを止める
            this.AbortAnimation( ANIMATION_WAITING_HANDLE );
            this.AbortAnimation( ANIMATION_COMPLETE_HANDLE );
        }
#region INTFCE
        bool CASIO_UI_Kit.ICasioOverlay.IsCancelAtPop()
        {
            return true;
        }
        /// <summary>
        /// Restores navigation input, stops the animations, then drops the references set by Show,
        /// so a later Show has to supply them again.
        /// </summary>
        void CASIO_UI_Kit.ICasioOverlay.OnCancel()
        {
            if( mNavigation != null )
            {
                mNavigation.IsUserInteractionEnable = true;
            }

            AbortAnimation();

            mParent = null;
            mNavigation = null;
        }
        /// <summary>
        /// Only when both arguments are non-null is the overlay added to aParent, input blocked and
        /// mAbort cleared. Otherwise the references are stored but RequestHide finishes
        /// immediately.
        /// </summary>
        void CASIO_UI_Kit.ICasioOverlay.Show( CASIO_UI_Kit.CasioNavigationPage aNavigation, AbsoluteLayout aParent )
        {
            mNavigation = aNavigation;
            mParent = aParent;

            // 自身の裏にあるコンテンツはみえても、操作出来ないように変更する
            if( mNavigation != null && mParent != null )
            {
                mParent.Children.Add( this );
                mNavigation.IsUserInteractionEnable = false;

                mAbort = false;
            }
        }
        bool CASIO_UI_Kit.ICasioOverlay.SendBackButtonPressed()
        {
            return true;
        }
#endregion
    }
}
