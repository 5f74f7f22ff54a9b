using System;
using System.Threading.Tasks;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    abstract class WalkthroughCardItem : AbsoluteLayout
    {
        public abstract void MNextButton_Handler();
        public abstract string NextButtonText();

        // 인스턴스화 할 수 없는 추상 베이스 클래스
        public WalkthroughCardItem() {}

        /**
         * @brief 뷰: 뷰 전환 -> aMilliseconds만큼 대기 -> 스택에서 제거
         * @param[in] aNavigation       네비게이션 객체
         * @param[in] aMilliseconds     대기 시간
         */
        public static void DelayedPop(CasioNavigationPage aNavigation, int aMillisecondsDelay)
        {
            // The delay runs off the UI thread so the caller is not blocked; the pop itself must
            // go back to the main thread because it changes the navigation stack.
            Task.Run(async () =>
            {
                // 비동기 처리. GUI Thread와 관련 없는 코드
                await Task.Delay(aMillisecondsDelay);

                // 뷰 변경은 GUI Thread에서 처리
                Device.BeginInvokeOnMainThread(() => aNavigation.Pop(false));
            });
        }
    }
}
