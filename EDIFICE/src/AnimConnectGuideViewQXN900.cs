/*
 * Animates a connect image that zooms and fades in, then a vertical line that grows downward
 * beneath it, and optionally fades in a balloon view passed by the caller. Initialize creates and
 * places both images. StartAnimation needs those images and builds every stage into one Animation
 * committed under ANIMATION_HANDLE. AbortAnimation cancels that animation by the same name.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    internal sealed
    class AnimConnectGuideViewQXN900 : AnimConnectGuideView
    {
        /// <summary>
        /// Commit and abort both use this name, so changing it in one place breaks cancelling.
        /// </summary>
        static string ANIMATION_HANDLE = "ANIMATION_CONNECT_VIEW";

        const uint ANIM_MAX_TIME = 1500;

        // View
        CASIO_UI_Kit.CasioImage mConnect;
        CasioAnimatableImage    mPopLine;

        const double BALLOON_WIDTH  = 55.0;
        const double BALLOON_HEIGHT = 55.0;

        const double POPLINE_WIDTH  =   4.0;
        const double POPLINE_HEIGHT = 135.0;
		const double mOffsetX = 11.0;

        double mBalloonX = 0.0;
        double mBalloonY = 0.0;
        public
        AnimConnectGuideViewQXN900() : base( BALLOON_WIDTH, POPLINE_HEIGHT )
        {
        }

        protected override void 
        Initialize()
        {
            CasioTheme lTheme = App.Model.AppTheme();
            mBalloonX = 16.5;
            // Y of -27.5, minus half of BALLOON_HEIGHT, puts the image's center on the view's top
            // edge.
            mBalloonY = -27.5;

            mConnect = new CASIO_UI_Kit.CasioImage
            {
                Source = "cmn_figure_attention_connect",
            };
            AbsoluteLayout.SetLayoutFlags(   mConnect, AbsoluteLayoutFlags.None );
            AbsoluteLayout.SetLayoutBounds(  mConnect, new Rectangle( mBalloonX, mBalloonY, BALLOON_WIDTH, BALLOON_HEIGHT ) );
            Children.Add( mConnect );

            mPopLine = new CasioAnimatableImage( POPLINE_WIDTH, POPLINE_HEIGHT )
            {
                Source = "cmn_figure_attention_disconnect"
            };
            AbsoluteLayout.SetLayoutFlags(   mPopLine, AbsoluteLayoutFlags.None );
            AbsoluteLayout.SetLayoutBounds(  mPopLine, new Rectangle( 0.0, 0.0, POPLINE_WIDTH, POPLINE_HEIGHT ) );
            Children.Add( mPopLine );
        }

        public override void   
        StartAnimation( Xamarin.Forms.View aBalloon )
        {
            var lLayout    = this;
            var lAnimation = new Animation();

            // Both images start invisible so that nothing shows before their stages begin.
            mConnect.Opacity = 0.0;
            mPopLine.Opacity = 0.0;


            // オブジェクトを広げながら登場させる
            System.Action<double> lZoomAnim = ( double v ) => {
                lLayout.mConnect.Scale = v;
            };
            AnimUtils.AddAnimation( lAnimation, lZoomAnim, ANIM_MAX_TIME, 100, 200, 0.9, 1.0, Easing.CubicOut );
            System.Action<double> lAlphaAnim1 = ( double v ) => {
                lLayout.mConnect.Opacity = v;
            };
            // Uses the same timing arguments as the scale step, so fade and zoom run together.
            AnimUtils.AddAnimation( lAnimation, lAlphaAnim1, ANIM_MAX_TIME, 100, 200, 0.0, 1.0, Easing.Linear );

            // 吹き出しオブジェクトを広げながら登場させる
            double lineX = mBalloonX + ( BALLOON_WIDTH / 2 ) - ( POPLINE_WIDTH / 2 );
            // lineX is 16.5 + 27.5 - 2 = 42, which centers the 4-wide line under the 55-wide
            // image; its height grows from 13.5 (0.1 of 135) to 135.
            System.Action<double> lBalloonAnim = ( double v ) => {
                AbsoluteLayout.SetLayoutFlags( lLayout.mPopLine, AbsoluteLayoutFlags.None );
                AbsoluteLayout.SetLayoutBounds( lLayout.mPopLine, new Rectangle( lineX, 0.0, POPLINE_WIDTH, POPLINE_HEIGHT * v ) );
            };
            AnimUtils.AddAnimation( lAnimation, lBalloonAnim, ANIM_MAX_TIME, 300, 400, 0.1, 1.0, Easing.CubicOut );
            System.Action<double> lAlphaAnim2 = ( double v ) => {
                lLayout.mPopLine.Opacity = v;
            };
            // From and to are both 1.0, so this stage only holds the line at full opacity rather
            // than fading it.
            AnimUtils.AddAnimation( lAnimation, lAlphaAnim2, ANIM_MAX_TIME, 300, 400, 1.0, 1.0, Easing.Linear );

            // 吹き出しオブジェクトの登場
            if ( aBalloon != null )
            {
                // A null balloon skips this stage; otherwise it is hidden first and then faded in.
                aBalloon.Opacity = 0.0;
                System.Action<double> lAlphaAnim3 = ( double v ) => {
                    aBalloon.Opacity = v;
                };
                AnimUtils.AddAnimation( lAnimation, lAlphaAnim3, ANIM_MAX_TIME, 500, 400, 0.0, 1.0, Easing.Linear );
            }

            
            // Ticks every 20 ms over 1500 ms.
            lAnimation.Commit(
                owner: this,
                name: ANIMATION_HANDLE,
                rate: 20,
                length: ANIM_MAX_TIME
            );


        }


        public override void
        AbortAnimation()
        {
            // Calls the Xamarin.Forms AbortAnimation extension that takes an animation name.
            this.AbortAnimation( ANIMATION_HANDLE );
        }
    }
}
