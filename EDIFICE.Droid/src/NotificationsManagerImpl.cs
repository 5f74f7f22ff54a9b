/*
 * Supplies the Android implementation of INotificationsManager, registered with the Xamarin.Forms
 * DependencyService, which forwards notification text to the shared LibraryUtils instance with a
 * message mode picked from the sound flag.
 */
using Android;
using Android.Accounts;
using CASIO_Lib;
using CASIO_Lib.Native;

[assembly: Xamarin.Forms.Dependency(typeof(EDIFICE.Droid.NotificationsManagerImpl))]

namespace EDIFICE.Droid
{
    public class NotificationsManagerImpl: INotificationsManager
    {
        /// <summary>
        /// Androidのプッシュ通知表示処理
        /// </summary>
        /// <param name="id"></param>
        /// <param name="text"></param>
        /// <param name="isBigText"></param>
        /// <param name="isPlaySound"></param>
        public void Notify(int id, string text, bool isBigText, bool isPlaySound)
        {
            // お知らせメッセージ音をサウンドを鳴らすか？
            NotifyMessageType notifyMessageType = isPlaySound ? NotifyMessageType.NT_SOUND_ONLY_MODE : NotifyMessageType.NT_NORMAL_MODE;
            // For example, isPlaySound true sends the text with NT_SOUND_ONLY_MODE, and false
            // sends it with NT_NORMAL_MODE.
            LibraryUtils.Instance.NotifyMessage(text, notifyMessageType);
        }
    }
}
