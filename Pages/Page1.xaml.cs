/*
 * Code-behind for a page that shows conference units as draggable controls on a canvas and sends
 * device commands through the main window. It loads the unit records from ProjectData.UnitData
 * into UnitControl children, keeps their microphone indicators in step with the four channel slots
 * in mainWindow.hostConfig, and writes position, lock, add and delete changes back through
 * ClientDataContext.SaveChanges. Context-menu, button, radio-button and slider handlers each build
 * a 9-byte frame starting with 1 and pass it to mainWindow.HidDevice2Write. Page_Loaded must run
 * first, because it sets mainWindow, the DataContexts, tipsStoryboard and NewUnitToAdd, which the
 * other handlers use without null checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

using CustomControlLibrary;
using CommonModule;
using GlobalDefinition;
using System.Windows.Media.Animation;
using EF_DAL;
using System.Windows.Controls.Primitives;

namespace Pages
{
    /// <summary>
    /// Page1.xaml 的交互逻辑
    /// </summary>
    public partial class Page1 : PageBase
    {
        /// <summary>
        /// Backing store for the add-unit form model; it stays null until Page_Loaded creates a
        /// NewUnit with the next free ID.
        /// </summary>
        public static readonly DependencyProperty NewUnitToAddProperty = DependencyProperty.Register("NewUnitToAdd", typeof(NewUnit), typeof(Page1), new UIPropertyMetadata(null));

        public NewUnit NewUnitToAdd
        {
            get { return (NewUnit)GetValue(NewUnitToAddProperty); }
            set { SetValue(NewUnitToAddProperty, value); }
        }

        /// <summary>
        /// Backing store for the unit the user last clicked on the canvas; canvas_MouseButtonDown
        /// uses it to clear the old highlight before setting a new one.
        /// </summary>
        public static readonly DependencyProperty SelectedUnitControlProperty = DependencyProperty.Register("SelectedUnitControl", typeof(UnitControl), typeof(Page1), new UIPropertyMetadata(null));

        public UnitControl SelectedUnitControl
        {
            get { return (UnitControl)GetValue(SelectedUnitControlProperty); }
            set { SetValue(SelectedUnitControlProperty, value); }
        }

        public Page1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marks as speaking each unit whose ID sits in a non-zero channel slot of hostConfig, and
        /// marks every other canvas unit as silent.
        /// </summary>
        public void refreshUnitControlMicState()
        {
            // A channel slot value of 0 means the slot is free, so only non-zero slots are
            // collected.
            List<int> busyChannelUnits = new List<int>();

            if (mainWindow.hostConfig.Channel_1_Unit != 0)
            {
                busyChannelUnits.Add(mainWindow.hostConfig.Channel_1_Unit);
            }
            if (mainWindow.hostConfig.Channel_2_Unit != 0)
            {
                busyChannelUnits.Add(mainWindow.hostConfig.Channel_2_Unit);
            }
            if (mainWindow.hostConfig.Channel_3_Unit != 0)
            {
                busyChannelUnits.Add(mainWindow.hostConfig.Channel_3_Unit);
            }
            if (mainWindow.hostConfig.Channel_4_Unit != 0)
            {
                busyChannelUnits.Add(mainWindow.hostConfig.Channel_4_Unit);
            }

            // With no busy channel, every unit is switched off and the cross joins below are
            // skipped.
            if (busyChannelUnits.Count == 0)
            {
                foreach (var uc in this.canvas.Children.OfType<UnitControl>())
                {
                    uc.MicState = false;
                }
                return;
            }

            // Cross join of canvas units with busy IDs keeps each unit whose ID equals one of
            // them.
            var speakingUnits =
            (
                from uc in this.canvas.Children.Cast<UnitControl>()
                from n in busyChannelUnits
                where uc.UnitID == n
                select uc
            );

            // Cross join with "not equal" keeps a unit once for each busy ID it differs from, so a
            // speaking unit also lands here whenever two or more channels are busy. For example,
            // with busy IDs {3, 5}, unit 3 matches 3 and also differs from 5, and unit 7 appears
            // twice.
            var otherUnits =
            (
                from uc in this.canvas.Children.Cast<UnitControl>()
                from n in busyChannelUnits
                where uc.UnitID != n
                select uc
            );

            // Clearing runs before setting so that the later true wins: with busy IDs {3, 5}, unit
            // 3 is set false here and then true below.
            foreach (var item in otherUnits)
            {
                item.MicState = false;
            }
            foreach (var item in speakingUnits)
            {
                item.MicState = true;
            }
        }

        /// <summary>
        /// Used for a single newly added control; it can only switch the indicator on and never
        /// clears it.
        /// </summary>
        private void refreshUnitControlMicStateByAdd(UnitControl uc)
        {
            // The ID is cut to a byte before it is compared with the channel slots.
            byte UnitID = (byte)uc.UnitID;
            if (UnitID == mainWindow.hostConfig.Channel_1_Unit ||
                UnitID == mainWindow.hostConfig.Channel_2_Unit ||
                UnitID == mainWindow.hostConfig.Channel_3_Unit ||
                UnitID == mainWindow.hostConfig.Channel_4_Unit)
            {
                uc.MicState = true;
            }
        }

        /// <summary>
        /// Loads an image file into bmpImg and returns true on success; any exception, such as a
        /// missing file or undecodable data, yields false.
        /// </summary>
        private bool setFileImage(string filePath, ref BitmapImage bmpImg)
        {
            bool ret = false;
            try
            {
                // The whole file is read into memory before decoding, so the bitmap decodes from a
                // MemoryStream and not from the file on disk.
                byte[] bytes = System.IO.File.ReadAllBytes(filePath);
                System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);

                // bmpImg is assigned before EndInit, so if decoding throws, the caller's variable
                // can still hold the new, unfinished object even though false is returned.
                bmpImg = new BitmapImage();
                bmpImg.BeginInit();
                bmpImg.StreamSource = ms;
                bmpImg.EndInit();
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Builds the page state. It finds the host window, binds the settings panels, creates a
        /// control per stored unit, proposes the next unit ID, syncs mic indicators and restores
        /// the saved hall background.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // mainWindow is reached by every other handler, so a null result here would make later
            // calls through it fail.
            mainWindow = Window.GetWindow(page) as WindowBase;
            if (mainWindow != null)
            {
                this.stackPanelMeetSet.DataContext = mainWindow.hostConfig;
                this.stackPanelChannelManager.DataContext = mainWindow.hostConfig;
            }

            // Device replies to mic requests arrive as a routed event; MicControlEventHandler
            // turns failures into an animated tip.
            AddHandler(CommonModule.ControlReply.MicControlEvent, new RoutedEventHandler(MicControlEventHandler));

            tipsStoryboard = Resources["borderTipsStoryboard"] as Storyboard;

            foreach (var unit in CommonModule.ProjectData.UnitData)
            {
                // Each control receives SavePosition as a callback that writes its coordinates
                // back to the matching record.
                this.canvas.Children.Add(
                     new UnitControl(unit.Index, unit.UserName, unit.LocateX.Value, unit.LocateY.Value, unit.CanBeDragged, this.SavePosition)
                );
            }

            // The next proposed ID is the highest stored index plus one, restarting at 0 once the
            // highest exceeds 127. For example, max 5 gives 6, max 127 gives 128, max 200 gives 0,
            // and an empty list gives 1.
            int nID = 0;
            if (CommonModule.ProjectData.UnitData.Count != 0)
            {
                nID = (from u in CommonModule.ProjectData.UnitData select u.Index).Max();
                if (nID > 127)
                {
                    nID = 0;
                }
                else
                {
                    nID++;
                }
            }
            else
            {
                nID = 1;
            }

            NewUnitToAdd = new NewUnit(this);
            NewUnitToAdd.Id = nID;
            // The new unit defaults to the canvas centre; the int cast happens before the
            // division, so a width of 801.6 gives 400.
            NewUnitToAdd.X = (int)canvas.ActualWidth / 2;
            NewUnitToAdd.Y = (int)canvas.ActualHeight / 2;

            refreshUnitControlMicState();

            hallBackgroundPhotoFileName = "";
            // The stored path is reloaded. When it is empty the checkbox is cleared and the method
            // ends, so every step that must run on load has to come before this point.
            hallBackgroundPhotoFileName = CommonModule.UserConfig.GetConfig("Config/MeetSet/HallBackground");
            if (hallBackgroundPhotoFileName == "")
            {
                cbHallBackgroundPhoto.IsChecked = false;
                return;
            }

            BitmapImage bmpImg = null;
            if (setFileImage(hallBackgroundPhotoFileName, ref bmpImg))
            {
                imageHallBackground.Source = bmpImg;
                cbHallBackgroundPhoto.IsChecked = true;
            }
            else
            {
                this.imageHallBackground.Source = null;
                cbHallBackgroundPhoto.IsChecked = false;
                hallBackgroundPhotoFileName = "";
                CommonModule.UserConfig.ModifyConfigAndSave("Config/MeetSet/HallBackground", hallBackgroundPhotoFileName);
            }
        }

        /// <summary>
        /// Only two result codes produce a message; any other result is ignored. D3 pads the unit
        /// number to three digits, so unit 7 shows as 007.
        /// </summary>
        private void MicControlEventHandler(object sender, RoutedEventArgs e)
        {
            MicControlEventArgs args = e as MicControlEventArgs;

            if (args.Result == Protocol.MIC_OPEN_NO_RESPOND)
            {
                string str = string.Format("No response from unit {0:D3}...", args.Unit);
                textBlockTips.Text = str;
                this.BeginStoryboard(tipsStoryboard);
            }
            else if (args.Result == Protocol.MIC_OPEN_EXCEED_CAPACITY)
            {
                string str = string.Format("Unit {0:D3} exceeds system capacity...", args.Unit);
                textBlockTips.Text = str;
                this.BeginStoryboard(tipsStoryboard);
            }
        }

        /// <summary>
        /// Returns the check-in name for the index, taking the first match, or a default such as
        /// "User12" for index 12 when no check-in record exists.
        /// </summary>
        private string getUserName(int index)
        {
            var nameChecked = from c in CommonModule.ProjectData.CheckInData
                              where c.Index == index
                              select c;
            string name = "";
            if (nameChecked.Count() != 0)
            {
                name = nameChecked.First().UserName;
            }
            else
            {
                name = string.Format("User{0}", index);
            }
            return name;
        }

        /// <summary>
        /// Whenever the form text changes, the proposed name is recomputed from the current Id.
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            NewUnitToAdd.UserName = getUserName(NewUnitToAdd.Id);
        }

        /// <summary>
        /// Callback given to each UnitControl. It copies the control's coordinates, truncated to
        /// int, into every record with the same index and saves after each match.
        /// </summary>
        private void SavePosition(UnitControl uc)
        {
            foreach (var unit in CommonModule.ProjectData.UnitData)
            {
                if (unit.Index == uc.UnitID)
                {
                    unit.LocateX = (int)uc.LocateX;
                    unit.LocateY = (int)uc.LocateY;
                    CommonModule.ProjectData.ClientDataContext.SaveChanges();
                }
            }
        }


        /// <summary>
        /// Finds the unit a context-menu item was opened on: the menu item's logical parent is its
        /// ContextMenu, whose PlacementTarget is the element that was right-clicked. Returns null
        /// when the sender is not a MenuItem or the target is not a UnitControl.
        /// </summary>
        internal UnitControl GetUnitControl(object sender)
        {
            MenuItem LaunchMenuItem = sender as MenuItem;
            if (LaunchMenuItem == null)
            {
                return null;
            }

            // This assumes the item's direct logical parent is a ContextMenu; a nested submenu
            // item would have a MenuItem parent, and the cast would give null.
            UnitControl myUnitControl = (LogicalTreeHelper.GetParent(LaunchMenuItem) as ContextMenu).PlacementTarget as UnitControl;
            if (myUnitControl == null)
            {
                return null;
            }
            else
            {
                return myUnitControl;
            }
        }


        /// <summary>
        /// The search runs from the end of the list, so if two records share an index, the later
        /// one is returned; null means no record matches.
        /// </summary>
        internal Unit GetUnitData(int unitID)
        {
            for (int i = CommonModule.ProjectData.UnitData.Count - 1; i >= 0; i--)
            {
                if (CommonModule.ProjectData.UnitData[i].Index == unitID)
                {
                    return CommonModule.ProjectData.UnitData[i];
                }
            }
            return null;
        }


        /// <summary>
        /// Each menu frame is 1, a command group, a subcommand, the unit ID cut to one byte, then
        /// an action byte or zero padding up to nine bytes.
        /// </summary>
        private void menuItemMicOpen_Click(object sender, RoutedEventArgs e)
        {
            var uc = GetUnitControl(sender);
            if (uc != null)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.MEET_CONTROL_SET, Protocol.USB_PTC_MEET_CONTROL_MIC, (byte)uc.UnitID, Protocol.USB_PTC_MEET_CONTROL_MIC_OPEN, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        private void menuItemMicClose_Click(object sender, RoutedEventArgs e)
        {
            var uc = GetUnitControl(sender);
            if (uc != null)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.MEET_CONTROL_SET, Protocol.USB_PTC_MEET_CONTROL_MIC, (byte)uc.UnitID, Protocol.USB_PTC_MEET_CONTROL_MIC_CLOSE, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        private void menuItemCameraCall_Click(object sender, RoutedEventArgs e)
        {
            var uc = GetUnitControl(sender);
            if (uc != null)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_CAMERA_SET, Protocol.USB_PTC_CAMERA_MOVE_CALL, (byte)uc.UnitID, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        /// <summary>
        /// Flips the control's drag permission and mirrors the new state into its stored record, so
        /// the lock survives a reload through Page_Loaded.
        /// </summary>
        private void menuItemLock_Click(object sender, RoutedEventArgs e)
        {
            var uc = GetUnitControl(sender);
            if (uc != null)
            {
                uc.DragBehavior.CanBeDragged = !uc.DragBehavior.CanBeDragged;
                var unit = GetUnitData(uc.UnitID);
                if (unit != null)
                {
                    unit.CanBeDragged = uc.DragBehavior.CanBeDragged;
                    CommonModule.ProjectData.ClientDataContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// After confirmation, the control leaves the canvas and the selection is cleared even if a
        /// different unit was selected; the stored record is removed only if one matches.
        /// </summary>
        private void menuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            var uc = GetUnitControl(sender);
            if (uc != null)
            {
                MessageBoxResult ret = MessageBox.Show("Confirm to delete?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (ret == MessageBoxResult.Yes)
                {
                    this.canvas.Children.Remove(uc);
                    SelectedUnitControl = null;
                    var unit = GetUnitData(uc.UnitID);
                    if (unit != null)
                    {
                        CommonModule.ProjectData.UnitData.Remove(unit);
                        CommonModule.ProjectData.ClientDataContext.SaveChanges();
                    }
                }
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {

        }

        private void ContextMenu_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Only clicks whose routed source is a UnitControl change the selection; clicks on empty
        /// canvas keep the current one.
        /// </summary>
        private void canvas_MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is UnitControl)
            {
                if (SelectedUnitControl != null) SelectedUnitControl.IsSelected = false;
                SelectedUnitControl = e.Source as UnitControl;
                SelectedUnitControl.IsSelected = true;
            }
        }

        /// <summary>
        /// Sets the flag on every stored unit and saves once at the end rather than per record.
        /// </summary>
        internal void SetUnitDataCanBeDragged(bool CanBeDragged)
        {
            for (int i = CommonModule.ProjectData.UnitData.Count - 1; i >= 0; i--)
            {
                CommonModule.ProjectData.UnitData[i].CanBeDragged = CanBeDragged;
            }
            CommonModule.ProjectData.ClientDataContext.SaveChanges();
        }

        /// <summary>
        /// One handler serves three buttons and tells them apart by the routed event's Source.
        /// </summary>
        private void Global_Click(object sender, RoutedEventArgs e)
        {
            if (e.Source == this.btnGlobalLock)
            {
                foreach (var item in this.canvas.Children)
                {
                    UnitControl uc = item as UnitControl;
                    if (uc != null)
                    {
                        uc.DragBehavior.CanBeDragged = false;
                    }
                }
                this.SetUnitDataCanBeDragged(false);
            }
            else if (e.Source == this.btnGlobalUnlock)
            {
                foreach (var item in this.canvas.Children)
                {
                    UnitControl uc = item as UnitControl;
                    if (uc != null)
                    {
                        uc.DragBehavior.CanBeDragged = true;
                    }
                }
                this.SetUnitDataCanBeDragged(true);
            }
            else if (e.Source == this.btnGlobalClear)
            {
                MessageBoxResult ret = MessageBox.Show("Confirm to clear?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (ret == MessageBoxResult.Yes)
                {
                    // The canvas is walked from the end because each Remove shifts the later
                    // children down; a forward index would skip the element that follows each
                    // removed one.
                    for (int i = this.canvas.Children.Count - 1; i >= 0; i--)
                    {
                        if (this.canvas.Children[i] is UnitControl)
                        {
                            var item = this.canvas.Children[i] as UnitControl;
                            this.canvas.Children.Remove(item);
                        }
                    }
                    // Stored records are cleared only after the controls are gone, and a single
                    // save commits the change.
                    CommonModule.ProjectData.UnitData.ClearAllItems();
                    CommonModule.ProjectData.ClientDataContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Two checks must pass: the binding validation on the text box and the model's own
        /// Validate. Then the record is saved first, and only after that is the matching control
        /// added.
        /// </summary>
        private void btnAddUnit_Click(object sender, RoutedEventArgs e)
        {
            if (Validation.GetHasError(this.textBox)) return;
            if (NewUnitToAdd.Validate())
            {
                Unit unit = new Unit();
                // The ID is narrowed to short for storage and to a byte in the mic checks.
                unit.Index = (short)NewUnitToAdd.Id;
                unit.LocateX = NewUnitToAdd.X;
                unit.LocateY = NewUnitToAdd.Y;
                unit.UserName = NewUnitToAdd.UserName;
                unit.CanBeDragged = true;
                CommonModule.ProjectData.UnitData.Add(unit);
                CommonModule.ProjectData.ClientDataContext.SaveChanges();

                UnitControl uc = new UnitControl(NewUnitToAdd.Id, unit.UserName, NewUnitToAdd.X, NewUnitToAdd.Y, true, this.SavePosition);
                refreshUnitControlMicStateByAdd(uc);

                this.canvas.Children.Add(uc);
                // The next proposal is the previous Id plus one, with no wrap or collision check
                // here.
                NewUnitToAdd.Id++;
            }
        }

        /// <summary>
        /// Any left press inside the settings panel arms the flag. The Checked handlers below act
        /// only when it is armed, so a Checked event with no press before it sends nothing.
        /// </summary>
        private void stackPanelMeetSet_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isRadioButtonMouseLeftButtonDown = true;
        }

        private void stackPanelMeetSet_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Release clears the flag only when the release source is a Slider; after a radio
            // click, the Checked handler clears it instead.
            if (e.Source is Slider)
                isRadioButtonMouseLeftButtonDown = false;
        }

        /// <summary>
        /// MeetMode
        /// </summary>
        private void stackPanelMeetMode_Checked(object sender, RoutedEventArgs e)
        {
            if (isRadioButtonMouseLeftButtonDown == true)
            {
                // The flag is consumed here, so one press yields at most one frame.
                isRadioButtonMouseLeftButtonDown = false;

                RadioButton rb = e.Source as RadioButton;
                // Tags "0" to "2" set the mode. Any other tag leaves MeetMode unchanged, but the
                // frame is still sent with the old value.
                if (rb.Tag.ToString() == "0")
                {
                    mainWindow.hostConfig.MeetMode = 0;
                }
                else if (rb.Tag.ToString() == "1")
                {
                    mainWindow.hostConfig.MeetMode = 1;
                }
                else if (rb.Tag.ToString() == "2")
                {
                    mainWindow.hostConfig.MeetMode = 2;
                }
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_PARAMETER_SET, Protocol.USB_PTC_SET_MEET_MODE, mainWindow.hostConfig.MeetMode, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        /// <summary>
        /// SpeakNumber
        /// </summary>
        private void stackPanelSpeakNumber_Checked(object sender, RoutedEventArgs e)
        {
            if (isRadioButtonMouseLeftButtonDown == true)
            {
                isRadioButtonMouseLeftButtonDown = false;

                RadioButton rb = e.Source as RadioButton;
                // Tags "1" to "3" map to the number stored in SpeakNumber; the frame carries that
                // value in its fourth byte.
                if (rb.Tag.ToString() == "1")
                {
                    mainWindow.hostConfig.SpeakNumber = 1;
                }
                else if (rb.Tag.ToString() == "2")
                {
                    mainWindow.hostConfig.SpeakNumber = 2;
                }
                else if (rb.Tag.ToString() == "3")
                {
                    mainWindow.hostConfig.SpeakNumber = 3;
                }
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_PARAMETER_SET, Protocol.USB_PTC_SET_SPEAK_NUMBER, mainWindow.hostConfig.SpeakNumber, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        /// <summary>
        /// CameraMode
        /// </summary>
        private void stackPanelCameraMode_Checked(object sender, RoutedEventArgs e)
        {
            if (isRadioButtonMouseLeftButtonDown == true)
            {
                isRadioButtonMouseLeftButtonDown = false;

                RadioButton rb = e.Source as RadioButton;
                // Only tags "0" and "1" change CameraMode; the current value is sent in either
                // case.
                if (rb.Tag.ToString() == "0")
                {
                    mainWindow.hostConfig.CameraMode = 0;
                }
                else if (rb.Tag.ToString() == "1")
                {
                    mainWindow.hostConfig.CameraMode = 1;
                }
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_PARAMETER_SET, Protocol.USB_PTC_SET_CAMERA_MODE, mainWindow.hostConfig.CameraMode, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        /// <summary>
        /// Frames go out only while the flag is armed, that is, from a press until release over a
        /// slider. The byte sent is read from hostConfig.Volume, not from the event's new value.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (isRadioButtonMouseLeftButtonDown == true)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_PARAMETER_SET, Protocol.USB_PTC_SET_VOLUME, mainWindow.hostConfig.Volume, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        /// <summary>
        /// Sends a close request for whatever unit the chosen channel slot holds. A free slot holds
        /// 0, and that value is sent as is.
        /// </summary>
        private void ButtonCloseChannelClick(object sender, RoutedEventArgs e)
        {
            if (e.Source == this.buttonChannel1)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.MEET_CONTROL_SET, Protocol.USB_PTC_MEET_CONTROL_MIC, mainWindow.hostConfig.Channel_1_Unit, Protocol.USB_PTC_MEET_CONTROL_MIC_CLOSE, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
            else if (e.Source == this.buttonChannel2)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.MEET_CONTROL_SET, Protocol.USB_PTC_MEET_CONTROL_MIC, mainWindow.hostConfig.Channel_2_Unit, Protocol.USB_PTC_MEET_CONTROL_MIC_CLOSE, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
            else if (e.Source == this.buttonChannel3)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.MEET_CONTROL_SET, Protocol.USB_PTC_MEET_CONTROL_MIC, mainWindow.hostConfig.Channel_3_Unit, Protocol.USB_PTC_MEET_CONTROL_MIC_CLOSE, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
            else if (e.Source == this.buttonChannel4)
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.MEET_CONTROL_SET, Protocol.USB_PTC_MEET_CONTROL_MIC, mainWindow.hostConfig.Channel_4_Unit, Protocol.USB_PTC_MEET_CONTROL_MIC_CLOSE, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        private void buttonSpeakTime_Click(object sender, RoutedEventArgs e)
        {
            if (!Validation.GetHasError(this.textBoxSpeakTime))
            {
                // SpeakTime is split big-endian into two bytes: 300 becomes 1 (300 >> 8) and 44
                // (300 & 255).
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_PARAMETER_SET, Protocol.USB_PTC_SET_SPEAK_TIME, (byte)(mainWindow.hostConfig.SpeakTime >> 8), (byte)(mainWindow.hostConfig.SpeakTime & 255), 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        private void buttonCapacity_Click(object sender, RoutedEventArgs e)
        {
            if (!Validation.GetHasError(this.textBoxCapacity))
            {
                byte[] sendbytes = new byte[9] { 1, Protocol.USB_PTC_PARAMETER_SET, Protocol.USB_PTC_SET_CAPACITY, mainWindow.hostConfig.Capacity, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(sendbytes);
            }
        }

        /// <summary>
        /// After a file is picked, the path is kept only if the image loads; otherwise it is
        /// blanked.
        /// </summary>
        private void buttonHallBackgroundPhoto_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = "Picuture|*.jpg;*.png";
            if (fileDlg.ShowDialog() == true)
            {
                BitmapImage bmpImg = null;
                if (setFileImage(fileDlg.FileName, ref bmpImg))
                {
                    hallBackgroundPhotoFileName = fileDlg.FileName;
                }
                else
                {
                    hallBackgroundPhotoFileName = "";
                }

                // bmpImg is shown whatever setFileImage returned.
                imageHallBackground.Source = bmpImg;
                // The config file is rewritten only when the path differs from the stored value.
                string oldName = CommonModule.UserConfig.GetConfig("Config/MeetSet/HallBackground");
                if (!oldName.Equals(hallBackgroundPhotoFileName))
                {
                    CommonModule.UserConfig.ModifyConfigAndSave("Config/MeetSet/HallBackground", hallBackgroundPhotoFileName);
                }
            }
        }

        /// <summary>
        /// Only unchecking is handled. It blanks the path and clears the image and config only when
        /// a non-empty path was stored; checking the box does nothing here.
        /// </summary>
        private void cbHallBackgroundPhoto_Click(object sender, RoutedEventArgs e)
        {
            if (cbHallBackgroundPhoto.IsChecked == false)
            {
                hallBackgroundPhotoFileName = "";
                string oldName = CommonModule.UserConfig.GetConfig("Config/MeetSet/HallBackground");
                if (!oldName.Equals(hallBackgroundPhotoFileName))
                {
                    imageHallBackground.Source = null;
                    CommonModule.UserConfig.ModifyConfigAndSave("Config/MeetSet/HallBackground", hallBackgroundPhotoFileName);
                }
            }
        }

        private void buttonGroup_Click(object sender, RoutedEventArgs e)
        {
            // Only the bound SpeakTime value is raised by one; buttonSpeakTime_Click is what sends
            // it to the device.
            mainWindow.hostConfig.SpeakTime++;
        }

        /// <summary>
        /// Set from page resources in Page_Loaded and replayed for each failure tip.
        /// </summary>
        private Storyboard tipsStoryboard;
        /// <summary>
        /// Armed by a mouse press in the settings panel and cleared by a Checked handler or by a
        /// release over a slider.
        /// </summary>
        private bool isRadioButtonMouseLeftButtonDown;
        /// <summary>
        /// Mirrors the background path held in UserConfig; an empty string means no background.
        /// </summary>
        private string hallBackgroundPhotoFileName;
    }
}
