/*
 * Declares the analytics operations an implementer must provide: state and action tracking with
 * string context maps, lifecycle and location collection, and privacy status access.
 */
using System.Collections.Generic;

namespace AdobeAnalytics.Native
{
    public interface IAdobeAnalytics
    {
        void TrackState(string state, Dictionary<string, string> customContext);

        void TrackAction(string action, Dictionary<string, string> customContext);
    
        void CollectLifecycleData();

        void TrackLocation();

        void ActionApplicationAuthority();

        PrivacyStatus GetPrivactState();

        void SetPrivacyState(PrivacyStatus status);
    }
}
