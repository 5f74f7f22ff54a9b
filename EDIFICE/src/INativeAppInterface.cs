/*
 * Two-way bridge to native code. Shared code sends NativeAppCommand values through HandleCommand
 * with an optional argument and gets an int back. The native side raises NativeAppEvent
 * notifications, such as a demo escape button click, through AppEventHandler.
 */
using System;

namespace EDIFICE
{
    public enum NativeAppCommand
    {
        StartDemoEscapeButton,
        StopDemoEscapeButton,
    }

    public enum NativeAppEvent {
        DemoEscapeButtonClick,
    }

	public delegate void NativeAppEventHandlerImpl(NativeAppEvent eventId, EventArgs eventArgs = null);

    public interface INativeAppInterface {
        event NativeAppEventHandlerImpl AppEventHandler;

        int HandleCommand(NativeAppCommand cmd, object args = null);
    }
}
