/*
 * Keeps a roster of sign-in records and runs a sign-in session with the main controller. The
 * roster lives in ProjectData.CheckInData and is shown through a view sorted by Index. Add, edit,
 * confirm and cancel share one CheckInUnit model, and visual states switch the edit panel.
 * Starting a session clears every unit flag, sends an execute command over HID and can start a
 * one-second countdown; the stop button, the countdown reaching zero and unloading mid-session
 * send finish or cancel commands. Routed events report running counts and completion, and changes
 * are mirrored to the secondary window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Data;
using Microsoft.Win32;
using System.IO;
using EF_DAL;
using CustomControlLibrary;
using CommonModule;
using GlobalDefinition;
using SecondaryWindow;

namespace Pages
{
    public partial class Page7 : PageBase
    {
        /// <summary>
        /// The view source comes from the page resources; its Source is set in DataInitial and its
        /// sort in Page_Loaded, so both fields stay null until the page has loaded.
        /// </summary>
        private CollectionViewSource CheckInSource;      
        private ListCollectionView View;               

        /// <summary>
        /// Ticks once per second while a timed session runs; it is created stopped in Page_Loaded,
        /// so handlers that stop it rely on the page having loaded.
        /// </summary>
        private DispatcherTimer dispatcherTimer;
        /// <summary>
        /// True from a successful start until stop, timeout, unload cancel or the finish event;
        /// CanNavigate reads it to ask before leaving.
        /// </summary>
        private Boolean isCheckInGoing = false;

        /// <summary>
        /// Editor model bound to headerEdit; btnAdd_Click and btnEdit_Click fill it,
        /// buttonEditConfirm_Click writes it back to a record, and its State tells confirm whether
        /// to create or update.
        /// </summary>
        private CheckInUnit checkInUnit = new CheckInUnit();

        /// <summary>
        /// Seconds left in the countdown; reloaded from voteProcess.CheckInTime on load, on time
        /// text change and on every start or stop click, so the initial value is replaced as soon
        /// as the page loads.
        /// </summary>
        int timerCount = 600;
      
        public Page7()
        {
            InitializeComponent();
        }

        //数据初始化
        private void DataInitial()
        {
            // View is taken after Source is set so that it wraps the roster collection rather than
            // an empty source.
            CheckInSource = (CollectionViewSource)base.Resources["CheckInSource"];
            CheckInSource.Source = ProjectData.CheckInData;
            View = (ListCollectionView)CheckInSource.View;
        }

        private void CheckInUnitDataInitial()
        {
            // A fresh model is bound on each load so no editor values carry over from an earlier
            // visit.
            this.checkInUnit = new CheckInUnit();
            this.headerEdit.DataContext = this.checkInUnit;
        }

        /// <summary>
        /// Returns false only when a session is running and the user declines; answering Yes lets
        /// navigation go ahead, and page_Unloaded then finds the stop button enabled and sends the
        /// cancel command.
        /// </summary>
        public override Boolean CanNavigate()
        {
            if (this.isCheckInGoing)
            {
                MessageBoxResult result =
                MessageBox.Show("Sign in is ongoing. Confirm to abort?",
                                            "",
                                            MessageBoxButton.YesNo,
                                            MessageBoxImage.Question);

                if (result != MessageBoxResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        private void refreshTextBlockTime()
        {
            String s;
            // Shows timerCount as minutes and seconds, e.g. 90 gives "01 : 30" and 600 gives "10 :
            // 00"; with no time limit a placeholder is shown instead.
            if (checkBoxUseTime.IsChecked == true && checkBoxUseTime.IsChecked.HasValue)
            {
                s = String.Format("{0:d2} : {1:d2}", timerCount / 60, timerCount % 60);
                this.textBlockTime.Text = s;
            }
            else
            {
                s = "-- : --";
            }
            this.textBlockTime.Text = s;
        }

        private void refreshTextBoxCheckInProcess()
        {
            String s;
            // Before any completed session a ready prompt is shown; afterwards the stored expected
            // and actual totals are shown, each padded to three digits.
            if (this.mainWindow.hostStatus.IsAlreadyCheckIn == false)
            {
                s = "Ready for Sign In...";
            }
            else
            {
                s = String.Format("Sign in completed.\nAttendee QTY : {0:d3}\nPresent QTY : {1:d3}",
                                    this.mainWindow.hostStatus.CheckInShould,
                                    this.mainWindow.hostStatus.CheckInActual);
            }
            this.textBoxCheckInProcess.Text = s;
        }

        private void refreshTextBlockCount()
        {
            // Shows how many rows the view currently holds; refreshed after each add, edit or
            // delete.
            Byte count = (Byte)View.Count;
            this.textBlockCount.Text = count.ToString();

            // An empty roster still syncs an expected attendee count of 1, so CheckInShould is
            // never set to 0 from here.
            if (count <= 0)
            {
                count = 1;
            }
            // Only with the sync box ticked does the roster size overwrite the expected attendee
            // count; otherwise the value typed into textBoxCheckInShould is kept.
            if (this.checkBoxCheckInShouldSync.IsChecked == true && checkBoxCheckInShouldSync.IsChecked.HasValue)
            {
                mainWindow.hostStatus.CheckInShould = count;
            }
            
        }

        //人数刷新
        private void CheckInCountEventHandler(object sender, RoutedEventArgs e)
        {
            // The routed event is expected to carry CheckInCountEventArgs; its Count becomes the
            // running present count shown here and on the secondary window, where false marks the
            // count as not final.
            CheckInCountEventArgs ce = e as CheckInCountEventArgs;
            this.mainWindow.hostStatus.CheckInCount = ce.Count;
            String s = String.Format("Start sign in...\nAttendee QTY : {0:d3}\nPresent QTY : {1:d3}",
                                            mainWindow.hostStatus.CheckInShould,
                                            mainWindow.hostStatus.CheckInCount);
            this.textBoxCheckInProcess.Text = s;
            SecondaryWindow.Access.TheSecondWindow.SetCheckInCount(ce.Count, false);
        }

        //签到完成
        private void CheckInFinishEventHandler(object sender, RoutedEventArgs e)
        {
            Byte count = 0;
            // Counts flagged units in slots 1 to 127; slot 0 is not counted, though the start
            // click clears all 128 slots. For example, units 3 and 9 flagged give 2.
            for (Int32 i = 1; i < 128; i++)
            {
                if(this.mainWindow.hostStatus.UnitStatusCollection[i].IsCheckIn==true)
                {
                    count++;
                }
            }
            this.mainWindow.hostStatus.IsAlreadyCheckIn = true;
            isCheckInGoing = false;
            // The controller has finished, so a running countdown must not send its stop later.
            dispatcherTimer.Stop();

            this.mainWindow.hostStatus.CheckInActual = count;
            // Restores the idle controls that the start click disabled; the stop click and the
            // countdown leave them disabled until this finish event arrives.
            this.buttonCheckInStart.IsEnabled = true;
            this.buttonCheckInStop.IsEnabled = false;
            this.textBoxCheckInShould.IsEnabled = true;
            this.checkBoxUseTime.IsEnabled = true;
            this.textBoxCheckInTime.IsEnabled = true;

            refreshTextBoxCheckInProcess();

            Int32 unitID;
            // Copies the controller's per-unit flags onto roster records by Index; only true is
            // written, because the start click already reset every record to false.
            foreach (CheckIn unit in ProjectData.CheckInData)
            {
                unitID = unit.Index;
                if(mainWindow.hostStatus.UnitStatusCollection[unitID].IsCheckIn==true)
                {
                    unit.IsCheckIn = true;
                }
            }

            // Passing true marks the count on the secondary window as final.
            SecondaryWindow.Access.TheSecondWindow.SetCheckInCount(count, true);
        }

        //载入
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // mainWindow must be set first, since the later steps and most handlers read
            // hostStatus or voteProcess from it.
            mainWindow = Window.GetWindow(page) as WindowBase;
            DataInitial();
            CheckInUnitDataInitial();

            // Sorting by Index keeps rows in unit order; moving to position -1 leaves no current
            // row, so btnEdit_Click does nothing until a row is chosen.
            CheckInSource.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
            View.MoveCurrentToPosition(-1);

            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            // A 1000 ms interval makes each tick one second of timerCount.
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(1000);
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Stop();

            this.buttonCheckInStart.IsEnabled = true;
            this.buttonCheckInStop.IsEnabled = false;
            this.stackPanelVoteTime.DataContext = this.mainWindow.voteProcess;

            // The count and finish events reach this page only between load and unload, because
            // page_Unloaded removes these handlers.
            base.AddHandler(VoteEvent.CheckInCountEvent, new RoutedEventHandler(CheckInCountEventHandler));
            base.AddHandler(VoteEvent.CheckInFinishEvent, new RoutedEventHandler(CheckInFinishEventHandler));

            // CheckInShould is bound in code with CapacityValidationRule; the start click checks
            // this binding for a validation error before starting.
            Binding b = new Binding();
            b.Source = mainWindow.hostStatus;
            b.Path = new PropertyPath("CheckInShould");
            b.ValidationRules.Add(new CapacityValidationRule());
            this.textBoxCheckInShould.SetBinding(TextBox.TextProperty, b);

            refreshTextBoxCheckInProcess();
            refreshTextBlockCount();
            // Sync starts ticked on every load, so later roster changes overwrite the expected
            // count through refreshTextBlockCount.
            this.checkBoxCheckInShouldSync.IsChecked = true;

            timerCount = mainWindow.voteProcess.CheckInTime;
            refreshTextBlockTime();
        }

        //退出
        private void page_Unloaded(object sender, RoutedEventArgs e)
        {
            // The stop button is enabled only while a session runs, so leaving mid-session stops
            // the countdown and sends a cancel command rather than a finish.
            if (this.buttonCheckInStop.IsEnabled == true)
            {
                this.dispatcherTimer.Stop();
                // Same nine-byte layout as the start and finish commands: byte 0 is 1, bytes 1 to
                // 3 carry the vote-control, sign-in and action codes, and the rest stay zero.
                Byte[] hidCommands = new Byte[9];
                hidCommands[0] = 1;
                hidCommands[1] = Protocol.USB_PTC_VOTE_CONTROL;
                hidCommands[2] = Protocol.USB_PTC_CHECK_IN;
                hidCommands[3] = Protocol.USB_PTC_CHECK_IN_CANCEL;
                this.mainWindow.HidDevice2Write(hidCommands);
                isCheckInGoing = false;
            }

            // Page_Loaded adds these again when the page is shown once more.
            base.RemoveHandler(VoteEvent.CheckInCountEvent, new RoutedEventHandler(CheckInCountEventHandler));
            base.RemoveHandler(VoteEvent.CheckInFinishEvent, new RoutedEventHandler(CheckInFinishEventHandler));

            // Ends the sign-in display on the secondary window whenever the page is left.
            SecondaryWindow.Access.TheSecondWindow.StopCheckInorVote();

        }
       

        private void checkBoxCheckInShouldSync_Checked(object sender, RoutedEventArgs e)
        {
            // Re-applies the roster size to the expected count when sync is turned on.
            refreshTextBlockCount();
        }

        /// <summary>
        /// 取第一个可用的ID号
        /// </summary>
        private int getIndex()
        {
            // Finds the lowest unused Index. An empty roster gives 1. If the highest index equals
            // the row count, the next free index is taken to be max+1, e.g. {1,2,3} gives 4.
            // Otherwise the first gap is searched for, e.g. {1,2,4} gives 3. If no gap exists, as
            // with duplicates like {1,1,2}, -1 is returned and btnAdd_Click opens no editor.
            int index = -1;
            if (ProjectData.CheckInData.Count <= 0)
            {
                index = 1;
            }
            else
            {
                int maxIndex = (from CheckIn n in ProjectData.CheckInData select n.Index).Max();
                if (maxIndex == ProjectData.CheckInData.Count)
                {
                    index = maxIndex + 1;
                }
                else
                {
                    for (int i = 1; i <= maxIndex; i++)
                    {
                        var r = from CheckIn n in ProjectData.CheckInData where n.Index == i select n;
                        if (r.Count() == 0)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }

        //删除
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            Int32 count = this.listViewCheckIn.SelectedItems.Count;
            if (count > 0)
            {
                MessageBoxResult result =
                    MessageBox.Show(string.Format("Confirm to delete units chosen?", count),
                                                 "",
                                                 MessageBoxButton.YesNo,
                                                 MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Selected rows are copied to an array first, because removing a row from the
                    // source also drops it from SelectedItems, which would change that collection
                    // during the loop.
                    CheckIn[] toDeleteCheckIn = new CheckIn[count];
                    this.listViewCheckIn.SelectedItems.CopyTo(toDeleteCheckIn, 0);
                    for (Int32 i = 0; i < count; i++)
                    {
                        CheckIn unit = toDeleteCheckIn[i];
                        ProjectData.CheckInData.Remove(unit);
                    }
                    // Deletions are saved once after the whole batch; the recount then resyncs the
                    // expected total if sync is on.
                    ProjectData.ClientDataContext.SaveChanges();
                    refreshTextBlockCount();
                }
            }
        }

        private void btnDelete_ClickAll(object sender, RoutedEventArgs e)
        {
            if (ProjectData.CheckInData.Count > 0)
            {
                MessageBoxResult result =
                    MessageBox.Show("Confirm to delete all?", "",
                                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // ClearAllItems followed by SaveChanges saves the empty roster in one step,
                    // and the recount then syncs an expected count of 1.
                    ProjectData.CheckInData.ClearAllItems();
                    ProjectData.ClientDataContext.SaveChanges();
                    refreshTextBlockCount();
                }
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed text containing any character other than a digit, dot or minus by
            // setting Handled; inputs like "1.5" or "-3" still get through and are rejected later
            // by checkUserMassInput.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            Boolean b = regex.IsMatch(e.Text);
            e.Handled = b;
            if (b)
            {
                this.textBlockMassTips.Text = "Please input number only.";
            }
            else
            {
                this.textBlockMassTips.Text = null;
            }
        }

        /// <summary>
        /// 批量设置校验
        /// </summary>
        private Boolean checkUserMassInput(out int min, out int max)
        {
            // Accepts only integers with 1 <= min <= max <= 127; min 5 with max 3 fails, as does
            // max 128. TryParse still sets min and max on failure, so callers must check the
            // result.
            Boolean b = true;
            Boolean bmin = Int32.TryParse(this.textBoxMinIndex.Text, out min);
            Boolean bmax = Int32.TryParse(this.textBoxMaxIndex.Text, out max);
            if ((bmax == false) || (bmin == false))
            {
                b = false;
            }
            else if (min < 1 || max > 127)
            {
                b = false;
            }
            else if (min > max)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// 批量设置处理
        /// </summary>
        private void btnMassAdd_Click(object sender, RoutedEventArgs e)
        {
            Boolean result = false;
            int min, max;
            if (!checkUserMassInput(out min, out max))
            {      
                this.textBlockMassTips.Text = "Invalid setup!";
                return;
            }

            // existingIndexes is a deferred query, so each Contains call re-reads the roster,
            // including rows added earlier in this loop.
            var overwrite = this.checkBoxMassAdd.IsChecked;
            var existingIndexes = from CheckIn n in ProjectData.CheckInData select n.Index;

            for (Int32 index = min; index <= max; index++)
            {
                CheckIn u;
                /* 批量新增 */
                if (existingIndexes.Contains(index) == true)
                {
                    u = (from CheckIn n in ProjectData.CheckInData where n.Index == index select n).First();
                    if (overwrite == true && overwrite.HasValue)
                    {
                        u.UserName = "User" + index.ToString();
                        u.Photo = null;
                        result = true;
                    }
                }
                else //如果ID不存在，就新增
                {
                    u = new CheckIn();
                    u.Index = index;
                    u.UserName = "User" + index.ToString();
                    // A new record takes the controller's current flag for that unit, so it
                    // matches a session that already ran.
                    u.IsCheckIn = mainWindow.hostStatus.UnitStatusCollection[index].IsCheckIn;
                    ProjectData.CheckInData.Add(u);
                    result = true;
                }
            }
            // Saves and recounts only when at least one record was added or overwritten.
            if (result)
            {
                ProjectData.ClientDataContext.SaveChanges();
                refreshTextBlockCount();
            }
        }

        private void buttonEditConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Stops on a binding error in the index box or when the model's own Validate fails;
            // the edit panel stays open in both cases.
            if (Validation.GetHasError(this.textBoxEditIndex) == true)
            {
                return;
            }

            if (this.checkInUnit.Validate() == false)
            {
                return;
            }

            Byte[] newPhoto = null;

            CheckIn unit=null;
            if (this.checkInUnit.State == StateEnum.Add)
            {
                // AddNew creates the row in the view's source and CommitNew ends the pending add;
                // the row's fields and photo are filled below and saved together.
                unit = (CheckIn)this.View.AddNew();
                unit.IsCheckIn = this.mainWindow.hostStatus.UnitStatusCollection[this.checkInUnit.Index].IsCheckIn;
                this.View.CommitNew();
            }
            else if (this.checkInUnit.State == StateEnum.Edit)
            {
                // Edit works on the view's current row, the same row btnEdit_Click copied into the
                // model.
                unit = this.View.CurrentItem as CheckIn;
            }

            // The chosen file is read only here, at confirm, so picking an image and then
            // cancelling never touches the record.
            if (this.checkInUnit.IsUserPhoto == true && this.checkInUnit.PhotoFileName != "")
            {
                newPhoto = File.ReadAllBytes(this.checkInUnit.PhotoFileName);
            }

            if (this.checkInUnit.IsUserPhoto == true)
            {
                // With the photo option on but no new file, a new record gets no photo while an
                // edited record keeps the photo it already had; with the option off, the photo is
                // cleared in both states.
                if (this.checkInUnit.PhotoFileName == "")
                {
                    if (this.checkInUnit.State == StateEnum.Add)
                    {
                        unit.Photo = null;
                    }
                    else if (this.checkInUnit.State == StateEnum.Edit)
                    {

                    }
                }
                else
                {
                    unit.Photo = newPhoto;
                }
            }
            else
            {
                unit.Photo = null;
            }

            unit.Index = this.checkInUnit.Index;
            unit.UserName = this.checkInUnit.UserName;
            ProjectData.ClientDataContext.SaveChanges();

            // Refresh re-sorts the view by the possibly changed Index before the count is resynced
            // and the panel returns to the CheckIn state.
            this.View.Refresh();
            this.refreshTextBlockCount();
            checkInUnit.State = StateEnum.CheckIn;
            VisualStateManager.GoToElementState(gridRoot, StateEnum.CheckIn.ToString(), false);
        }

        private void buttonEditCancel_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written back; in Add state no row exists yet, because AddNew runs only on
            // confirm.
            checkInUnit.State = StateEnum.CheckIn;
            VisualStateManager.GoToElementState(gridRoot, StateEnum.CheckIn.ToString(), false);
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing if no row is current.
            CheckIn unit = View.CurrentItem as CheckIn;
            if (unit != null)
            {
                this.checkInUnit.CheckInID = unit.CheckInID;
                this.checkInUnit.Index = unit.Index;
                this.checkInUnit.UserName = unit.UserName;
                this.checkInUnit.Photo = unit.Photo;

                // The photo flag reflects whether the record has a photo; an empty PhotoFileName
                // tells confirm to keep that photo unless a new file is picked.
                if (unit.Photo == null)
                {
                    this.checkInUnit.IsUserPhoto = false;
                }
                else
                {
                    this.checkInUnit.IsUserPhoto = true;
                }

                this.checkInUnit.PhotoFileName = "";
                this.checkInUnit.State = StateEnum.Edit;

                VisualStateManager.GoToElementState(this.gridRoot, StateEnum.Edit.ToString(), false);
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            int index = this.getIndex();
            // -1 from getIndex means no free index was found, so the editor is not opened.
            if (index == -1) return;
            // Guid.Empty and State Add mark a record that does not exist yet; adding and editing
            // share the Edit visual state.
            this.checkInUnit.CheckInID = Guid.Empty;
            String newName = "User" + index.ToString();

            this.checkInUnit.Index = index;
            this.checkInUnit.UserName = newName;
            this.checkInUnit.IsUserPhoto = false;
            this.checkInUnit.Photo = null;
            this.checkInUnit.PhotoFileName = "";
            this.checkInUnit.State = StateEnum.Add;

            VisualStateManager.GoToElementState(this.gridRoot, StateEnum.Edit.ToString(), false);
        }

        private void buttonEditSelectImage_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog oFD = new OpenFileDialog();
            // Only the path is stored here; buttonEditConfirm_Click reads the bytes.
            oFD.Filter = "Picture|*.jpg;*.png";

            if (oFD.ShowDialog() == true)
            {
                this.checkInUnit.PhotoFileName = oFD.FileName;
            }
        }

        private void textBoxCheckInTime_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Resets the countdown to the stored sign-in time; typing cannot reset a running
            // countdown, because the start click disables this box.
            timerCount = mainWindow.voteProcess.CheckInTime;
            refreshTextBlockTime();
        }

        private void checkBoxUseTime_Click(object sender, RoutedEventArgs e)
        {
            refreshTextBlockTime();
        }

        private void checkBoxCheckInShowTime_Click(object sender, RoutedEventArgs e)
        {
            // The time visibility is sent to the secondary window only while no session has
            // completed.
            if (this.mainWindow.hostStatus.IsAlreadyCheckIn==false)
            {
                SecondaryWindow.Access.TheSecondWindow.SetCheckInTimeVisibility(this.checkBoxCheckInShowTime.IsChecked.Value);
            }
        }

        private void checkBoxCheckInShowCount_Click(object sender, RoutedEventArgs e)
        {
            SecondaryWindow.Access.TheSecondWindow.setCheckInCountVisibility(this.checkBoxCheckInShowCount.IsChecked.Value);
        }

        private void buttonCheckIn_Click(object sender, RoutedEventArgs e)
        {
            // These resets run for both buttons, so pressing stop also reloads timerCount and
            // shows the full time again.
            timerCount = mainWindow.voteProcess.CheckInTime;
            refreshTextBlockTime();
            mainWindow.voteProcess.ReceiveCount = 0;
            
            Byte[] hidCommands = new Byte[9];
            // One handler serves both buttons, told apart by the routed event's Source.
            if (e.Source == this.buttonCheckInStart)
            {
                if (this.mainWindow.hostStatus.ConnectState == 0)
                {
                    MessageBox.Show("No main controller connected.",
                                        "",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Asterisk);
                    return;
                }

                if (Validation.GetHasError(this.textBoxCheckInShould) == true)
                {
                    MessageBox.Show("Invalid setup for \"Attendees QTY\"",
                                        "",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Asterisk);

                    return;
                }

                // Restarting after a completed session needs confirmation; Yes clears the
                // completed flag and actual count, No returns with nothing changed.
                if (this.mainWindow.hostStatus.IsAlreadyCheckIn == true)
                {
                    MessageBoxResult result =
                     MessageBox.Show("Sign in has been completed. Restart to sign in?",
                                                 "",
                                                 MessageBoxButton.YesNo,
                                                 MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        this.mainWindow.hostStatus.CheckInActual = 0;
                        this.mainWindow.hostStatus.IsAlreadyCheckIn = false;
                    }
                    else
                    {
                        return;
                    }
                }

                Int32 i;
                // Clears all 128 unit slots, 0 to 127, and every roster record, so flags from an
                // earlier session do not carry into this one.
                for (i = 0; i < 128; i++)
                {
                    this.mainWindow.hostStatus.UnitStatusCollection[i].IsCheckIn = false;
                }

                foreach (CheckIn unit in ProjectData.CheckInData)
                {
                    unit.IsCheckIn = false;
                }

                this.mainWindow.hostStatus.CheckInCount = 0;
                
                String s = String.Format("Start sign in...\nAttendee QTY : {0:d3}\nPresent QTY : {1:d3}",
                                            mainWindow.hostStatus.CheckInShould,
                                            mainWindow.hostStatus.CheckInCount);
                this.textBoxCheckInProcess.Text = s;

                // Locks the settings for the session; only CheckInFinishEventHandler unlocks them.
                this.buttonCheckInStart.IsEnabled = false;
                this.buttonCheckInStop.IsEnabled = true;
                this.textBoxCheckInShould.IsEnabled = false;
                this.checkBoxUseTime.IsEnabled = false;
                this.textBoxCheckInTime.IsEnabled = false;
            
                hidCommands[0] = 1;
                hidCommands[1] = Protocol.USB_PTC_VOTE_CONTROL;
                hidCommands[2] = Protocol.USB_PTC_CHECK_IN;
                hidCommands[3] = Protocol.USB_PTC_CHECK_IN_EXECUTE;
                mainWindow.HidDevice2Write(hidCommands);

                SecondaryWindow.SecondWindow secondWindow = SecondaryWindow.Access.TheSecondWindow;
                // The secondary window gets whether time is limited, whether time and count are
                // shown, and the sign-in time in seconds.
                secondWindow.ExecuteCheckIn(checkBoxUseTime.IsChecked.Value,
                                            checkBoxCheckInShowTime.IsChecked.Value,
                                            mainWindow.voteProcess.CheckInTime,
                                            checkBoxCheckInShowCount.IsChecked.Value);

                // Without a time limit no countdown runs, and the session ends only by the stop
                // button or unload.
                if ( this.checkBoxUseTime.IsChecked == true &&  this.checkBoxUseTime.IsChecked.HasValue)
                {
                    this.dispatcherTimer.Start();
                }
                isCheckInGoing = true;
            }
            else if (e.Source == this.buttonCheckInStop)
            {
                // Stopping sends finish rather than cancel; the buttons stay locked until the
                // finish event handler runs.
                dispatcherTimer.Stop();
                hidCommands[0] = 1;
                hidCommands[1] = Protocol.USB_PTC_VOTE_CONTROL;
                hidCommands[2] = Protocol.USB_PTC_CHECK_IN;
                hidCommands[3] = Protocol.USB_PTC_CHECK_IN_FINISH;
                mainWindow.HidDevice2Write(hidCommands);
                isCheckInGoing = false;
            }
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // One second per tick: with CheckInTime 90 the display runs from "01 : 30" down, and
            // the 90th tick reaches 0 and sends the same finish command as the stop button.
            this.timerCount--;
            refreshTextBlockTime();
            if (this.timerCount <= 0)
            {
                dispatcherTimer.Stop();
                Byte[] hidCommands = new Byte[9];
                hidCommands[0] = 1;
                hidCommands[1] = Protocol.USB_PTC_VOTE_CONTROL;
                hidCommands[2] = Protocol.USB_PTC_CHECK_IN;
                hidCommands[3] = Protocol.USB_PTC_CHECK_IN_FINISH;
                mainWindow.HidDevice2Write(hidCommands);
                isCheckInGoing = false;
            }
        }
    }
}
