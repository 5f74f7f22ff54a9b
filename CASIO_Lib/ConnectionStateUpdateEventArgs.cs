/*
 * Carries one change of a watch link to event handlers: the watch, its new link state, the kind of
 * connection and a flag. All four values are fixed by the constructor and have no setters.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The link to a watch changed.</summary>
    public class ConnectionStateUpdateEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public ConnectionState ConnectionState { get; }

        public KindOfConnection KindOfConnection { get; }

        public bool IsDisconnectedForUpdateWatchSoft { get; }

        /// <summary>
        /// Nothing here checks aWatch for null, so handlers get whatever watch the raiser passed.
        /// </summary>
        public ConnectionStateUpdateEventArgs(IWatch aWatch, ConnectionState aConnectionState, KindOfConnection aKindOfConnection, bool aIsDisconnectedForUpdateWatchSoft)
        {
            Watch = aWatch;
            ConnectionState = aConnectionState;
            KindOfConnection = aKindOfConnection;
            IsDisconnectedForUpdateWatchSoft = aIsDisconnectedForUpdateWatchSoft;
        }
    }
}
