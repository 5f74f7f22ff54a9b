/*
 * Carries one flag to handlers: whether storing the privacy setting succeeded. It is fixed at
 * construction.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The privacy setting was stored.</summary>
    public class OnPrivacySettingCompletedEventArgs : EventArgs
    {
        public bool Success { get; }

        public OnPrivacySettingCompletedEventArgs(bool aSuccess)
        {
            Success = aSuccess;
        }
    }
}
