/*
 * Three privacy states; OptIn comes first, so it is the default value.
 */
namespace AdobeAnalytics
{
    public enum PrivacyStatus
    {
        OptIn, OptOut, Unknown
    }
}
