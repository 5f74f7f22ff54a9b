/*
 * Contract for posting a notification by id, with big-text and sound options.
 */
namespace EDIFICE
{
    public interface INotificationsManager
    {
        void Notify(int id, string text, bool isBigText, bool isPlaySound);
    }
}
