/*
 * Hosts the pages in a frame and routes the controller's reports to whichever page is shown. On
 * load it shows the second screen's window and registers HidReceived for ReceivedEvent. If the
 * controller is present, it also hooks both HID interfaces and the removal monitor and sends a
 * connect frame. Each input report is moved onto the UI thread and raised as a routed event on
 * this window. HidReceived then decodes the report by its command byte: it updates hostStatus and
 * hostConfig and forwards check-in, vote and mic events to the current page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CommonModule;
using CustomControlLibrary;
using GlobalDefinition;
using Pages;

namespace Wireless_Conference_System
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        /// <summary>
        /// Opened by the splash window while it loads.
        /// </summary>
        public Equipment usbEquipment = new Equipment();

        public MainWindow()
        {
            InitializeComponent();
            // The check-in and vote times both start at 600 for each run of the window.
            voteProcess.CheckInTime = 600;
            voteProcess.VoteTime = 600;
        }

        public override void HidDevice2Write(byte[] sendBytes)
        {
            // Frames are dropped while no controller is present, which includes after the removal
            // handler clears isDeviceExist.
            if (usbEquipment.isDeviceExist)
            {
                usbEquipment.hidDevice2.WriteData(sendBytes);
            }
        }

        /// <summary>
        /// Shows a new instance of the page named by the button's Tag, once the shown page agrees.
        /// </summary>
        private void NavigateButton_Click(object sender, RoutedEventArgs e)
        {
            PageBase shownPage = frame.Content as PageBase;
            // An empty frame, or content that is not a PageBase, is replaced without asking.
            if (shownPage != null && !shownPage.CanNavigate())
            {
                return;
            }
            // Every click builds a fresh page, so a page keeps none of its state across
            // navigations. A Tag other than these four leaves the frame as it is.
            switch ((string)((Button)sender).Tag)
            {
                case "Page1": frame.Navigate(new Page1()); break;
                case "Page7": frame.Navigate(new Page7()); break;
                case "Page8": frame.Navigate(new Page8()); break;
                case "Page6": frame.Navigate(new Page6()); break;
            }
        }

        /// <summary>
        /// The splash has found the screens and the controller by now: shows the second screen and
        /// links the controller's reports to the pages.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Window_Closed closes the window stored here.
            SecondaryWindow.Access.TheSecondWindow = new SecondaryWindow.SecondWindow();
            SecondaryWindow.Access.TheSecondWindow.Show();

            // The handler is registered even without a controller, so reports raised later are
            // still decoded.
            AddHandler(HidEventProcess.ReceivedEvent, new EventHandler<HidReceiveEventArgs>(HidReceived));
            if (usbEquipment.isDeviceExist)
            {
                // DataReceived fires on the reader thread. BeginInvoke queues the report to the UI
                // thread, so the frame and host state are touched only there. The number 1 or 2
                // records which interface the report came from.
                usbEquipment.hidDevice1.DataReceived += (s, data) => Dispatcher.BeginInvoke(new Action(() => RaiseReceived(1, data)));
                usbEquipment.hidDevice2.DataReceived += (s, data) => Dispatcher.BeginInvoke(new Action(() => RaiseReceived(2, data)));
                // Removal is reported on another thread. Once queued here, it blocks further
                // writes and shows the controller as disconnected.
                usbEquipment.hidDeviceEventMonitor.DeviceRemoved += (s, device) => Dispatcher.BeginInvoke(new Action(() =>
                {
                    usbEquipment.isDeviceExist = false;
                    hostStatus.ConnectState = 0;
                }));
                // Report id 1, the connect command and its enable value, padded with zeros to the
                // 9-byte frame. The controller's reply is handled in HidReceived's connect case.
                HidDevice2Write(new byte[9] { 1, Protocol.USB_PTC_CONNECT, Protocol.USB_PTC_CONNECT_TO_ENABLE, 0, 0, 0, 0, 0, 0 });
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            SecondaryWindow.Access.TheSecondWindow.Close();
        }

        private void RaiseReceived(int device, byte[] data)
        {
            // The bytes travel as a routed event raised on this window, which reaches the
            // HidReceived handler registered in Window_Loaded.
            RaiseEvent(new HidReceiveEventArgs(HidEventProcess.ReceivedEvent, this, device, false, data));
        }

        /// <summary>
        /// Decodes one input report (byte 0 is the report id) and raises the matching event on the
        /// page being shown.
        /// </summary>
        private void HidReceived(object sender, HidReceiveEventArgs e)
        {
            // Byte 0 is the report id, byte 1 picks the case and the bytes from 2 on are its
            // values. Reports from both interfaces go through this one switch.
            byte[] data = e.receiveData;
            switch (data[1])
            {
                case Protocol.USB_REPLY_CONNECT:
                    // Any other value in byte 2 leaves ConnectState unchanged.
                    if (data[2] == Protocol.USB_REPLY_CONNECT_TO_ENABLE)
                    {
                        hostStatus.ConnectState = 1;
                    }
                    else if (data[2] == Protocol.USB_REPLY_CONNECT_TO_DISABLE)
                    {
                        hostStatus.ConnectState = 0;
                    }
                    break;
                case Protocol.USB_RPTC_CHANNEL_REFRESH:
                    // Bytes 2 to 5 hold the unit on each of the four channels. Page1's mic colours
                    // are refreshed only while Page1 is the page shown.
                    hostConfig.Channel_1_Unit = data[2];
                    hostConfig.Channel_2_Unit = data[3];
                    hostConfig.Channel_3_Unit = data[4];
                    hostConfig.Channel_4_Unit = data[5];
                    Page1 page1 = frame.Content as Page1;
                    if (page1 != null)
                    {
                        page1.refreshUnitControlMicState();
                    }
                    break;
                case Protocol.USB_RPTC_CHECK_IN_COUNT:
                    // Byte 2 indexes the unit's status and byte 3 is the running count passed to
                    // the page.
                    hostStatus.UnitStatusCollection[data[2]].IsCheckIn = true;
                    RaiseOnPage(new CheckInCountEventArgs(VoteEvent.CheckInCountEvent, this, data[3]));
                    break;
                case Protocol.USB_RPTC_CHECK_IN_FINISH:
                    RaiseOnPage(new RoutedEventArgs(VoteEvent.CheckInFinishEvent, this));
                    break;
                case Protocol.USB_RPTC_VOTE_RESULT_COUNT:
                    // Byte 3 is this unit's vote result and byte 4 the running count for the page.
                    hostStatus.UnitStatusCollection[data[2]].IsVote = true;
                    hostStatus.UnitStatusCollection[data[2]].Result = data[3];
                    RaiseOnPage(new VoteCountEventArgs(VoteEvent.VoteCountEvent, this, data[4]));
                    break;
                case Protocol.USB_RPTC_VOTE_RESULT_FINISH:
                    RaiseOnPage(new RoutedEventArgs(VoteEvent.VoteFinishEvent, this));
                    break;
                case Protocol.USB_RPTC_CONTROL_REPLY:
                    // Only mic control replies are forwarded, with bytes 3 and 4 as their values;
                    // other control replies are ignored.
                    if (data[2] == Protocol.RPTC_CONTROL_MIC)
                    {
                        RaiseOnPage(new MicControlEventArgs(ControlReply.MicControlEvent, this, data[3], data[4]));
                    }
                    break;
            }
        }

        private void RaiseOnPage(RoutedEventArgs args)
        {
            // Events are raised on the page itself, so only the shown page's handlers receive
            // them, and nothing happens while the frame is empty.
            UIElement page = frame.Content as UIElement;
            if (page != null)
            {
                page.RaiseEvent(args);
            }
        }
    }
}
