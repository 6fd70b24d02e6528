using System.Windows;
using CommonModule;

namespace CustomControlLibrary
{
    /// <summary>
    /// Base of the main window: the host state that the pages bind to and change, and the way
    /// they send frames to the controller.
    /// </summary>
    public abstract class WindowBase : Window
    {
        public HostConfig hostConfig = new HostConfig();
        public HostStatus hostStatus = new HostStatus();
        public VoteProcess voteProcess = new VoteProcess();

        /// <summary>
        /// Sends one 9-byte frame, report id first, to the controller's second interface.
        /// </summary>
        public abstract void HidDevice2Write(byte[] sendBytes);
    }
}
