/*
 * A WPF page that keeps a list of proposals, runs a vote or election on connected voting units
 * through a HID device, counts the returned results and builds a printable result sheet shown as
 * an in-memory XPS document. Page_Loaded must run first, because it sets mainWindow, the countdown
 * timer, the routed vote-event handlers and the print resources that every later handler uses. The
 * current item of the list view is mirrored in the proposal field, which the edit, vote and print
 * paths all read. A vote starts with an execute packet from buttonPollBegin_Click, reports
 * progress through VoteCountEvent, and ends through VoteFinishEvent, which writes the tallies into
 * the proposal and saves it. The print path fills the shared GridPrint resource and then writes it
 * to the viewer or to a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Documents;
using System.IO;
using CustomControlLibrary;
using EF_DAL;
using System.Windows.Media.Animation;
using Helper;
using SecondaryWindow;
using CommonModule;
using GlobalDefinition;


namespace Pages
{
    public partial class Page8 : PageBase
    {
        /// <summary>
        /// Holds the shared print grid and the named elements inside it; created in
        /// _printResourceInit and read by every print method.
        /// </summary>
        PrintConfigControl printConfigControl;
        ChartsExViewModel chartsExViewModel;
        /// <summary>
        /// Six chart rows. Indexes 0 to 4 hold the five options or candidates, and index 5 holds
        /// the checked-in units that did not vote ("Remain"); each row gets a legend brush when the
        /// print resources are built.
        /// </summary>
        ResultValue[] resultValue;
        /// <summary>
        /// Font sizes offered by both print font-size combo boxes, the whole numbers 16 to 60
        /// stored as doubles.
        /// </summary>
        List<double> listFontSize;

        CollectionViewSource ProposalSource;
        /// <summary>
        /// Current-item tracking for the proposal list. proposal is kept equal to View.CurrentItem
        /// by View_CurrentChanged, and a move away from an unsaved proposal is refused by
        /// View_CurrentChanging.
        /// </summary>
        ListCollectionView View;
        Proposal proposal;
        Storyboard sbSetTips;

        /// <summary>
        /// One-second countdown that is only started when the timed option is checked; Page_Loaded
        /// replaces it each time the page loads.
        /// </summary>
        DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Seconds left in the countdown; Page_Loaded and the vote-time handlers overwrite this
        /// starting value with voteProcess.VoteTime.
        /// </summary>
        int timerCount = 600;
        /// <summary>
        /// Set after the execute packet is sent; cleared by voteTerminate, by the timer reaching
        /// zero and by VoteFinishEventHandler. CanNavigate and PageBase_Unloaded check it.
        /// </summary>
        Boolean isVoteGoing;
        
        public Page8()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows a short message in the tips text and replays the storyboard that Page_Loaded loads
        /// into sbSetTips, so it must not run before the page has loaded.
        /// </summary>
        void playSetTips(String tips)
        {
            textSetTips.Text = tips;
            base.BeginStoryboard(sbSetTips);
        }

        /// <summary>
        /// Shows the countdown as minutes and seconds, or dashes when the timed option is off. For
        /// example, timerCount 125 gives "02 : 05".
        /// </summary>
        void refreshTextBlockTime()
        {
            string strTime;
            if (checkBoxUseTime.IsChecked == true)
            {
                strTime = String.Format("{0:d2} : {1:d2}", timerCount / 60, timerCount % 60);
                textBlockTime.Text = strTime;
            }
            else
            {
                strTime = @"-- : --";
            }

            textBlockTime.Text = strTime;
        }

        /// <summary>
        /// Builds the progress panel text. State 0 means ready, state 1 means running and uses live
        /// hostStatus counts, and state 2 means finished and uses the values stored on the
        /// proposal; any other state clears the panel.
        /// </summary>
        void refreshTextBoxVoteProcess(int state)
        {
            string strTips = "";
            if (state == 0)
            {
                strTips = "Voting is ready...";
            }
            if (state == 1)
            {
                // Remain is the number of present units that have not voted yet; with 30 present
                // and 12 votes in, this shows "Voted : 012" and "Remain : 018".
                int remain = mainWindow.hostStatus.CheckInActual - mainWindow.hostStatus.VoteResultCount;
                strTips = String.Format("Voting start...\nVoted : {0:d3}\nRemain : {1:d3}", mainWindow.hostStatus.VoteResultCount, remain);
            }
            else if (state == 2)
            {
                int remain = proposal.CheckInActual.Value - proposal.VoteResultActual.Value;
                strTips = String.Format("Voting finish...\nVoted : {0:d3}\nRemain : {1:d3}", proposal.VoteResultActual.Value, remain);
                // Vote Content
                String[] strVoteResult = new String[5] { "", "", "", "", "" };
                // A plain vote lists Yes/No/Abstain from Result1 to Result3. An election lists
                // candidate names, or a bracketed placeholder when a name is empty.
                if (!proposal.IsVoteOrElect)
                {
                    strVoteResult[0] = String.Format("\nYes : {0:d}", proposal.Result1);
                    strVoteResult[1] = String.Format("\nNo : {0:d}", proposal.Result2);
                    strVoteResult[2] = String.Format("\nAbstain : {0:d}", proposal.Result3);
                }
                else
                {
                    strVoteResult[0] = String.Format("\n{0:s} : {1:d}", proposal.ElectCandidate1 == "" ? "[Candidate1]" : proposal.ElectCandidate1, proposal.Result1);
                    strVoteResult[1] = String.Format("\n{0:s} : {1:d}", proposal.ElectCandidate2 == "" ? "[Candidate2]" : proposal.ElectCandidate2, proposal.Result2);
                    strVoteResult[2] = String.Format("\n{0:s} : {1:d}", proposal.ElectCandidate3 == "" ? "[Candidate3]" : proposal.ElectCandidate3, proposal.Result3);
                    // Election modes 1 to 3 have five candidates and mode 0 has three, so slots 3
                    // and 4 stay empty and add nothing to the text.
                    if (proposal.ElectMode == 1 || proposal.ElectMode == 2 || proposal.ElectMode == 3)
                    {
                        strVoteResult[3] = String.Format("\n{0:s} : {1:d}", proposal.ElectCandidate4 == "" ? "[Candidate4]" : proposal.ElectCandidate4, proposal.Result4);
                        strVoteResult[4] = String.Format("\n{0:s} : {1:d}", proposal.ElectCandidate5 == "" ? "[Candidate5]" : proposal.ElectCandidate5, proposal.Result5);
                    }
                }
                strTips += "\n" + strVoteResult[0] + strVoteResult[1] + strVoteResult[2] + strVoteResult[3] + strVoteResult[4];
                // Only plain votes get a pass verdict. VoteMode 0 divides Yes by the attendee
                // count and VoteMode 1 divides it by the present count; any other mode leaves the
                // rate at 0. VoteRate is a percentage, so 15 Yes of 20 attendees with VoteRate 60
                // gives 0.75 ≥ 0.60, and the proposal passes.
                if (!proposal.IsVoteOrElect)
                {
                    float passRate = 0.0f;
                    if (proposal.VoteMode == 0)
                    {
                        passRate = (float)proposal.Result1.Value / mainWindow.hostStatus.CheckInShould;
                    }
                    else if (proposal.VoteMode == 1)
                    {
                        passRate = (float)proposal.Result1.Value / mainWindow.hostStatus.CheckInActual;
                    }
                    String strRateTips = String.Format("\nPassing : {0:P}", passRate);
                    String strVoteTips = "";
                    if (passRate >= (proposal.VoteRate.Value / 100.0f))
                    {
                        strVoteTips = "\nProposal passed.";
                    }
                    else
                    {
                        strVoteTips = "\nProposal rejected.";
                    }
                    strTips += strRateTips+strVoteTips;
                }
                
            }
            textBoxVoteProcess.Text = strTips;
        }

        /// <summary>
        /// Aborts a running vote without recording results. It stops the countdown, gives the setup
        /// controls back, and sends the same nine-byte control report as start and finish, with the
        /// cancel command in the fourth byte. The proposal is not marked finished, so it can be
        /// voted on again.
        /// </summary>
        void voteTerminate()
        {
            dispatcherTimer.Stop();
            isVoteGoing = false;
            buttonPollBegin.Content = "Start";
            checkBoxUseTime.IsEnabled = true;
            textBoxVoteTime.IsEnabled = true;
            buttonPollTerminate.IsEnabled = false;
            btnStop.IsEnabled = true;

            Byte[] binBuffer = new Byte[9] { 0x01, Protocol.USB_PTC_VOTE_CONTROL, Protocol.USB_PTC_VOTE, Protocol.USB_PTC_VOTE_CANCEL, 0, 0, 0, 0, 0 };
            mainWindow.HidDevice2Write(binBuffer);
        }

        /// <summary>
        /// Builds the key prompt for the secondary screen. buttonPollBegin_Click passes
        /// textScreenKeyTips.Text to ExecuteVote, so this must run before a vote starts;
        /// btnBegin_Click and VoteFinishEventHandler call it. Candidates 4 and 5 are listed only
        /// for election modes 1 to 3, matching the counts used in the result text.
        /// </summary>
        void keyTipsInit()
        {
            string strKeyTips = "";
            if (!proposal.IsVoteOrElect)
            {
                strKeyTips = "Select \"Yes\", \"No\" or \"Abstain\" to vote.";
            }
            else if (proposal.IsVoteOrElect)
            {
                if (proposal.ElectCandidate1 == "")
                {
                    strKeyTips += "Candidate 1";
                }
                else
                {
                    strKeyTips += proposal.ElectCandidate1;
                }
                strKeyTips += " : Press 1 to select\n";

                if (proposal.ElectCandidate2 == "")
                {
                    strKeyTips += "Candidate 2";
                }
                else
                {
                    strKeyTips += proposal.ElectCandidate2;
                }
                strKeyTips += " : Press 2 to select\n";

                if (proposal.ElectCandidate3 == "")
                {
                    strKeyTips += "Candidate 3";
                }
                else
                {
                    strKeyTips += proposal.ElectCandidate3;
                }
                strKeyTips += " : Press 3 to select\n";
                if (proposal.ElectMode >= 1 && proposal.ElectMode <= 3)
                {
                    if (proposal.ElectCandidate4 == "")
                    {
                        strKeyTips += "Candidate 4";
                    }
                    else
                    {
                        strKeyTips += proposal.ElectCandidate4;
                    }
                    strKeyTips += " : Press 4 to select\n";

                    if (proposal.ElectCandidate5 == "")
                    {
                        strKeyTips += "Candidate 5";
                    }
                    else
                    {
                        strKeyTips += proposal.ElectCandidate5;
                    }
                    strKeyTips += " : Press 5 to select";
                }
            }
            else
            {
                strKeyTips = "";
            }
            textScreenKeyTips.Text = strKeyTips;
        }

        /// <summary>
        /// Lets navigation go ahead at once unless a vote is running. During a vote the user must
        /// confirm with Yes; any other answer returns false and keeps the page.
        /// </summary>
        public override bool CanNavigate()
        {
            if (isVoteGoing)
            {
                MessageBoxResult result = MessageBox.Show("Voting is ongoing. Confirm to exit?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result != MessageBoxResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        // Vote event handler start
        void VoteCountEventHandler(object sender, RoutedEventArgs e)
        {
            // Each progress event carries the running number of votes received. It is stored in
            // hostStatus before the panel is refreshed, because state 1 of
            // refreshTextBoxVoteProcess reads it from there. The count is then passed to the
            // secondary window with false; the finish handler passes true.
            VoteCountEventArgs ve = e as VoteCountEventArgs;
            mainWindow.hostStatus.VoteResultCount = ve.Count;
            refreshTextBoxVoteProcess(1);
            SecondaryWindow.Access.TheSecondWindow.SetVoteCount(ve.Count, false);
        }

        /// <summary>
        /// Tallies the final results from the per-unit status table. Byte counters are enough
        /// because at most 127 units are scanned, so no counter can pass 127.
        /// </summary>
        void VoteFinishEventHandler(object sender, RoutedEventArgs e)
        {
            Byte voterCount = 0x00;
            Byte unitResult = 0x00;

            Byte[] arrayResult = { 0x00, 0x00, 0x00, 0x00, 0x00 };
            // Units are scanned from address 1 up to 127, so entry 0 of UnitStatusCollection is
            // never counted. Each unit's Result is a bit mask: bit i adds one to option i+1. For
            // example, Result 0x05 counts once for option 1 and once for option 3. A unit with any
            // bit set adds one to the voter count, however many bits it has set.
            for (int index = 1; index < 128; index++)
            {
                unitResult = mainWindow.hostStatus.UnitStatusCollection[index].Result;
                if (unitResult != 0)
                {
                    voterCount++;

                    for (int i = 0; i < 5; i++)
                    {
                        if ((unitResult & (1 << i)) != 0)
                        {
                            arrayResult[i]++;
                        }
                    }
                }
            }

            // The voter count goes to hostStatus first and is then copied to the proposal below,
            // so both hold the same number.
            mainWindow.hostStatus.VoteResultActual = voterCount;

            proposal.Result1 = arrayResult[0];
            proposal.Result2 = arrayResult[1];
            proposal.Result3 = arrayResult[2];
            proposal.Result4 = arrayResult[3];
            proposal.Result5 = arrayResult[4];
            // Units that checked in but set no result bit are stored as non-responders, which
            // become the "Remain" row on the printed chart.
            proposal.ResultNone = (Int16)(mainWindow.hostStatus.CheckInActual - voterCount); //  No response
            proposal.CheckInShould = mainWindow.hostStatus.CheckInShould;
            proposal.CheckInActual = mainWindow.hostStatus.CheckInActual;
            proposal.VoteResultActual = mainWindow.hostStatus.VoteResultActual;
            // Setting IsFinish stops a second run of this proposal in buttonPollBegin_Click and
            // blocks typed edits in TextBox_PreviewTextInput.
            proposal.FinishTime = DateTime.Now;
            proposal.IsFinish = true;

            // The results are saved before the UI is reset. If saving fails, the error is shown
            // but the results stay on the proposal in memory.
            SaveCurrentProposal();

            isVoteGoing = false;
            buttonPollBegin.Content = "Start";
            checkBoxUseTime.IsEnabled = true;
            textBoxVoteTime.IsEnabled = true;
            buttonPollTerminate.IsEnabled = false;
            btnStop.IsEnabled = true;

            // State 2 reads the counts from the proposal, so it has to come after the fields above
            // are assigned.
            refreshTextBoxVoteProcess(2);
            keyTipsInit();

            SecondaryWindow.Access.TheSecondWindow.SetVoteCount(voterCount, true);
        }
        // Vote event handler end

        void RefreshSecondaryScreenTips()
        {
            // Shows a warning when no secondary monitor is detected or when the secondary window
            // is not visible; when there is nothing to report, the tip is hidden.
            string strConnectTips = "";
            if (CommonModule.Monitors.SecondaryScreen == null)
            {
                strConnectTips = "No secondary screen found. Please check connection..";
            }
            else if (SecondaryWindow.Access.TheSecondWindow.Visibility != System.Windows.Visibility.Visible)
            {
                strConnectTips = "Secondary screen display has been turned off.";
            }

            textSecondaryScreenTips.Text = strConnectTips;
            if (strConnectTips == "")
            {
                textSecondaryScreenTips.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                textSecondaryScreenTips.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Applies the secondary-screen settings to the on-page preview. The preview border takes
        /// the secondary window's size, or the show checkbox is disabled when there is no second
        /// monitor.
        /// </summary>
        void GetScreenConfig()
        {
            if (CommonModule.Monitors.SecondaryScreen != null)
            {
                borderSecondaryScreen.Width = SecondaryWindow.Access.TheSecondWindow.Width;
                borderSecondaryScreen.Height = SecondaryWindow.Access.TheSecondWindow.Height;
            }
            else
            {
                checkBoxSecondaryScreenShow.IsEnabled = false;
            }

            // Ties the show checkbox to the secondary window's Visibility through the converter,
            // so the checkbox follows the window's state; the click handler then refreshes the
            // warning tip.
            Binding binding = new Binding();
            binding.Source = SecondaryWindow.Access.TheSecondWindow;
            binding.Path = new PropertyPath("Visibility");
            binding.Converter = new VisibilityToBooleanConverter();
            checkBoxSecondaryScreenShow.SetBinding(CheckBox.IsCheckedProperty, binding);

            RefreshSecondaryScreenTips();

            String strTemp = "";
          
            // SecondaryScreen Color config
            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/Background");
            // Colors come from configuration strings parsed by ColorConverter, which throws if a
            // string is not a known color format. One foreground value is shared by all six
            // preview texts.
            borderSecondaryScreen.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));
            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/Foreground");
            textScreenTitle.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));
            textScreenDetail.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));
            textScreenProcess.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));
            textScreenKeyTips.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));
            textScreenTime.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));
            textScreenVoteCount.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strTemp));

            // SecondaryScreen FontFamily config
            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/TitleFontFamily");
            // The title has its own font family, size and alignment; the other preview texts share
            // the "Text" settings.
            textScreenTitle.FontFamily = new FontFamily(strTemp);

            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/TextFontFamily");
            textScreenDetail.FontFamily = new FontFamily(strTemp);
            textScreenProcess.FontFamily = new FontFamily(strTemp);
            textScreenKeyTips.FontFamily = new FontFamily(strTemp);
            textScreenTime.FontFamily = new FontFamily(strTemp);
            textScreenVoteCount.FontFamily = new FontFamily(strTemp);

            // SecondaryScreen FontSize config
            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/TitleFontSize");
            textScreenTitle.FontSize = Convert.ToDouble(strTemp);
            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/TextFontSize");
            textScreenDetail.FontSize = Convert.ToDouble(strTemp);
            textScreenProcess.FontSize = Convert.ToDouble(strTemp);
            textScreenKeyTips.FontSize = Convert.ToDouble(strTemp);
            textScreenTime.FontSize = Convert.ToDouble(strTemp);
            textScreenVoteCount.FontSize = Convert.ToDouble(strTemp);

            // SecondaryScreen TextAlignment config
            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/TitleAlignment");
            // Enum.Parse expects a TextAlignment member name and throws on any other value. The
            // time and vote-count texts get no alignment from configuration.
            textScreenTitle.TextAlignment = (TextAlignment)(Enum.Parse(typeof(TextAlignment), strTemp));

            strTemp = CommonModule.UserConfig.GetConfig(@"Config/SecondaryScreen/TextAlignment");
            textScreenDetail.TextAlignment = (TextAlignment)(Enum.Parse(typeof(TextAlignment), strTemp));
            textScreenProcess.TextAlignment = (TextAlignment)(Enum.Parse(typeof(TextAlignment), strTemp));
            textScreenKeyTips.TextAlignment = (TextAlignment)(Enum.Parse(typeof(TextAlignment), strTemp));
        }

        void DataInitial()
        {
            // Binding List data
            ProposalSource = (CollectionViewSource)base.Resources["ProposalSource"];
            // The page resource CollectionViewSource is pointed at the shared proposal collection.
            // Its view must be a ListCollectionView, because AddNew, CommitNew and RemoveAt are
            // used on it later.
            ProposalSource.Source = CommonModule.ProjectData.ProposalData;
            View = (ListCollectionView)(ProposalSource.View);

            // Currency handlers are attached before the initial selection, so the unsaved check
            // and proposal tracking are in place from the first change.
            View.CurrentChanging += new CurrentChangingEventHandler(View_CurrentChanging);
            View.CurrentChanged += new EventHandler(View_CurrentChanged);

            // Proposals loaded from the store start out marked as saved, so IsCurrentItemOK does
            // not block switching between them.
            foreach (Proposal p in CommonModule.ProjectData.ProposalData)
            {
                p.IsSaved = true;
            }

            // 初始化列表选中项
            proposal = (Proposal)View.CurrentItem;
            if (proposal != null)
            {
                proposal.IndexValidateEvent += new Proposal.IndexValidateHandler(proposal_IndexValidateEvent);
            }

            // 初次显示时选中见面会
            listBox.SelectedItem = proposal;

            // Bind Vote pannel and Print panel datacontext
            groupBoxVoteTime.DataContext = mainWindow.voteProcess;
        }

        // 将主Window所有操作保存到数据库中
        bool ClientDataContextSaveChanges()
        {
            // Commits every pending change in the shared data context. Any exception is caught and
            // shown in full, and the method returns false so callers can skip follow-up steps.
            bool result = true;
            try
            {
                CommonModule.ProjectData.ClientDataContext.SaveChanges();
            }
            catch (Exception ex)
            {
                result = false;
                MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            return result;
        }

        /// <summary>
        /// proposal.Save runs only after the context commit succeeds, and only when a proposal is
        /// selected; the commit result is returned either way.
        /// </summary>
        bool SaveCurrentProposal()
        {
            bool result = ClientDataContextSaveChanges();
            if (result && proposal != null)
            {
                proposal.Save();
            }
            return result;
        }

        // 判断当前选择项是否可切换
        bool IsCurrentItemOK()
        {
            // A proposal that is no longer in the view, for example after deletion, never blocks a
            // switch. Otherwise an unsaved proposal blocks it and shows a tip.
            if (proposal != null)
            {
                if (!View.Contains(proposal))
                {
                    return true;
                }
                if (!proposal.IsSaved)
                {
                    playSetTips("Please save current proposal.");
                    return false;
                }
            }
            return true;
        }

        // 切换列表选中项的事件处理函数
        void View_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            // Cancelling the CurrentChanging event keeps the view on the unsaved proposal, so the
            // edits in progress are not left behind.
            if (proposal != null)
            {
                if (!IsCurrentItemOK())
                {
                    e.Cancel = true;
                }
            }
        }

        // 切换列表选中项的事件处理函数
        void View_CurrentChanged(object sender, EventArgs e)
        {
            // Moves the index-validation subscription from the previous proposal to the new
            // current item. Removing a newly built delegate works because delegates compare equal
            // by target and method.
            Proposal _proposal = View.CurrentItem as Proposal;
            if (proposal != null)
            {
                proposal.IndexValidateEvent -= new Proposal.IndexValidateHandler(proposal_IndexValidateEvent);
            }
            if (_proposal != null && proposal != _proposal)
            {
                proposal = (Proposal)View.CurrentItem;
                proposal.IndexValidateEvent += new Proposal.IndexValidateHandler(proposal_IndexValidateEvent);

                listBox.ScrollIntoView(proposal);
            }
            // An empty current item clears proposal, so later handlers see null instead of a stale
            // item.
            if (_proposal == null) // 刚开始时赋值没有，在其他赋值均不会出现重新获取为空的现象
            {
                proposal = null;
            }
        }

        /// <summary>
        /// The list box always shows the view's current item. If the view refused a move, this
        /// snaps the selection back to the proposal that stayed current.
        /// </summary>
        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (proposal != null)
            {
                if ((listBox.SelectedItem as Proposal) != proposal)
                {
                    listBox.SelectedItem = proposal;
                }
            }
        }

        // 任何表单错误事件处理函数
        private void textBoxIndex_Error(object sender, ValidationErrorEventArgs e)
        {
            // A binding validation error on the index box marks the proposal as having an index
            // error and as unsaved, which blocks switching and makes btnSave_Click show a tip.
            // This handler does nothing when an error is removed.
            if (proposal != null)
            {
                if (e.Action == ValidationErrorEventAction.Added)
                {
                    proposal.AddError("Index", @"ValidationError!");
                    proposal.IsSaved = false;
                }
            }
        }

        /// <summary>
        /// Returns true only when no other stored proposal uses the same Index. For example, if
        /// proposal ID 4 has index 3 and any other ID also has index 3, the result is false. A
        /// sender that is not a Proposal also gives false.
        /// </summary>
        private bool proposal_IndexValidateEvent(object sender, EventArgs eventArgs)
        {
            Proposal _proposal = sender as Proposal;
            if (_proposal != null)
            {
                bool result = CommonModule.ProjectData.ClientDataContext.Proposals.Where(p => p.ProposalID != _proposal.ProposalID).Any(p => p.Index == _proposal.Index);
                if (result == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// mainWindow must be set first, because DataInitial, the check-in display and the
        /// vote-time setup all read from it.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            mainWindow = Window.GetWindow(page) as WindowBase;

            // 将此页面所有数据绑定到类成员变量中
            sbSetTips = base.Resources["setTextTipStoryboard"] as Storyboard;
            DataInitial();

            // Secondary screen config
            GetScreenConfig();

            // counter 
            dispatcherTimer = new DispatcherTimer();
            // The timer is created stopped; buttonPollBegin_Click starts it only for timed votes.
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(1000); // 1000
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Stop();

            // 添加事件处理函数
            this.AddHandler(VoteEvent.VoteCountEvent, new RoutedEventHandler(VoteCountEventHandler));
            // Both routed events are handled at the page level, so events raised within the page
            // reach these handlers; PageBase_Unloaded removes them again.
            this.AddHandler(VoteEvent.VoteFinishEvent, new RoutedEventHandler(VoteFinishEventHandler));

            // Vote Preparation
            Byte checkInShould = mainWindow.hostStatus.CheckInShould;
            Byte checkInActual = mainWindow.hostStatus.CheckInActual;
            // Absent is attendees minus present, computed as a Byte to match the hostStatus
            // fields.
            Byte checkInAbsent = (Byte)(checkInShould - checkInActual);
            textBlockCheckInShould.Text = checkInShould.ToString();
            textBlockCheckInActual.Text = checkInActual.ToString();
            textBlockCheckInAbsent.Text = checkInAbsent.ToString();

            // The countdown display starts from the configured vote time.
            timerCount = mainWindow.voteProcess.VoteTime;
            refreshTextBlockTime();

            
            // PrintPage
            _printResourceInit();
            // The print resources must exist before the config data is read, because
            // _printConfigDataInit reads printConfigControl.resourceDictionary.
            _printConfigDataInit();

        }

        /// <summary>
        /// Leaving the page cancels any running vote through voteTerminate, which sends the cancel
        /// packet, and then releases the secondary window's vote view.
        /// </summary>
        private void PageBase_Unloaded(object sender, RoutedEventArgs e)
        {
            // 释放计时器资源
            if (isVoteGoing)
            {
                voteTerminate();
            }

            // Page_Loaded adds these again when the page is shown once more.
            this.RemoveHandler(VoteEvent.VoteCountEvent, new RoutedEventHandler(VoteCountEventHandler));
            this.RemoveHandler(VoteEvent.VoteFinishEvent, new RoutedEventHandler(VoteFinishEventHandler));

            // 释放第二屏资源
            SecondaryWindow.Access.TheSecondWindow.StopCheckInorVote();
        }

#region data control
        /// <summary>
        /// Adds a proposal whose Index is one more than the current highest. For example, indexes
        /// 1, 2 and 5 give 6, and an empty list gives 1. It is refused while the current proposal
        /// is unsaved.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCurrentItemOK()) return;

            int max;

            if (CommonModule.ProjectData.ProposalData.Count <= 0) // 判断是否为空序列操作Max()时会报异常
                max = 0;
            else
                max = CommonModule.ProjectData.ProposalData.Select(n => n.Index).Max();

            // AddNew followed by CommitNew puts the new item into the source collection and makes
            // it the view's current item; the list box is then pointed at it.
            Proposal _proposal = (Proposal)View.AddNew();
            View.CommitNew();

            _proposal.Index = max + 1;

            //关键代码，让新添加的项被选中
            listBox.SelectedItem = View.CurrentItem;
        }

        /// <summary>
        /// Saving does nothing for an already saved proposal and is refused while the proposal
        /// reports an error. CreateTime is set only on the first save, so later saves keep the
        /// original time.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (proposal != null)
            {
                if (proposal.IsSaved) return;
                if (proposal.Error != null)
                {
                    playSetTips("Please revise current proposal.");
                    return;
                }
                if (!proposal.CreateTime.HasValue)
                {
                    proposal.CreateTime = DateTime.Now;
                }
                SaveCurrentProposal();
            }
        }

        /// <summary>
        /// CurrentPosition is -1 when nothing is current, so nothing is deleted then. After
        /// confirmation, the item is removed from the view's source and the context changes are
        /// committed.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            int index = View.CurrentPosition;
            if (index > -1)
            {
                MessageBoxResult result = MessageBox.Show("Confirm to delete this proposal?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    View.RemoveAt(index);
                    ClientDataContextSaveChanges();
                }
            }
        }

        // 用于测试投票结果数据显示用，发行时隐藏
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            // Writes sample finish time and check-in counts into the current proposal so the
            // result and print views can be exercised.
            if (proposal != null)
            {
                proposal.FinishTime = DateTime.Now;
                proposal.CheckInShould = 20;
                proposal.CheckInActual = 10;
            }
        }
        #endregion


        /// <summary>
        /// Switches from the edit state to the vote screen. It is refused for an unsaved proposal
        /// or when there is no proposal, and it hides the detail text when the proposal has none.
        /// </summary>
        private void btnBegin_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCurrentItemOK()) return;

            if (proposal == null)
            {
                playSetTips("No proposal.");
                return;
            }

            if (proposal.Detail == "")
            {
                textScreenDetail.Visibility = Visibility.Hidden;
            }
            else
            {
                textScreenDetail.Visibility = Visibility.Visible;
            }

            // The key tips are built and the panel is set to "ready" before the Work visual state
            // is shown, so both are current when voting starts.
            keyTipsInit();

            refreshTextBoxVoteProcess(0); //context
            VisualStateManager.GoToElementState(gridRoot, "Work", true);
        }

        /// <summary>
        /// Returns to the edit state. voteTerminate and the start logic disable this button while a
        /// vote runs.
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToElementState(gridRoot, "Set", true);
        }

        /// <summary>
        /// The clicked button's Tag records which state the print view was opened from, and
        /// buttonBack_Click uses it to return there. The page is rebuilt before the Print state is
        /// shown.
        /// </summary>
        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            printConfigControl.strPrintFrom = button.Tag.ToString();
            _printRefreshPage();

            VisualStateManager.GoToElementState(gridRoot, "Print", true);
        }

        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            // Only the exact tag "Work" returns to the vote screen; any other value goes back to
            // the edit state.
            if (printConfigControl.strPrintFrom == "Work")
            {
                VisualStateManager.GoToElementState(gridRoot, "Work", true);
            }
            else
            {
                VisualStateManager.GoToElementState(gridRoot, "Set", true);
            }
        }

        /// <summary>
        /// Stops typed input into the bound text boxes once the proposal's vote has finished, and
        /// shows a tip instead.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // 判断是否已经投过票!
            if (proposal != null && proposal.IsFinish)
            {
                playSetTips("Voting completed! Can not be revised anymore!");
                e.Handled = true;
            }
        }
        private void TextBox_TextInput(object sender, TextCompositionEventArgs e)
        {
            playSetTips("TextBox_TextInput");
        }

        /// <summary>
        /// Counts down one second per tick. At zero it sends the same finish packet as the manual
        /// Finish button; the remaining controls are restored when VoteFinishEventHandler runs.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            timerCount--;
            refreshTextBlockTime();
            if (timerCount <= 0)
            {
                dispatcherTimer.Stop();
                buttonPollBegin.Content = "Start";
                //  更新主机的表决器状态
                Byte[] binBuffer = new Byte[9] { 0x01, Protocol.USB_PTC_VOTE_CONTROL, Protocol.USB_PTC_VOTE, Protocol.USB_PTC_VOTE_FINISH, 0, 0, 0, 0, 0 };
                mainWindow.HidDevice2Write(binBuffer);

                isVoteGoing = false;
            }
        }

        /// <summary>
        /// Any edit of the vote time resets the countdown to the value now held in
        /// voteProcess.VoteTime. This box is disabled while a vote runs, so a running countdown is
        /// not reset.
        /// </summary>
        private void textBoxVoteTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            timerCount = mainWindow.voteProcess.VoteTime;
            refreshTextBlockTime();
        }

        private void checkBoxUseTime_Click(object sender, RoutedEventArgs e)
        {
            refreshTextBlockTime();
        }

        /// <summary>
        /// Terminating after confirmation cancels on the device through voteTerminate and then
        /// clears the secondary window's vote view.
        /// </summary>
        private void buttonPollTerminate_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Voting is ongoing. Confirm to terminate voting?\nThe voting result will not be submitted when voting is aborted.\nThis proposal can be revoted.", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                voteTerminate();

                SecondaryWindow.Access.TheSecondWindow.StopCheckInorVote();
            }
        }

        /// <summary>
        /// Works as a toggle. The first click checks preconditions and starts the vote, and a
        /// second click during the vote sends the finish command. The checks run in order: device
        /// connected, check-in done, attendee and present counts above zero, proposal not already
        /// finished.
        /// </summary>
        private void buttonPollBegin_Click(object sender, RoutedEventArgs e)
        {
            if (mainWindow.hostStatus.ConnectState == 0)
            {
                MessageBox.Show("No main controller connected.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (!mainWindow.hostStatus.IsAlreadyCheckIn)
            {
                MessageBox.Show("Please proceed sign in before voting.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (mainWindow.hostStatus.CheckInShould <= 0)
            {
                MessageBox.Show("\"Attendee QTY\" is wrong. Please reset.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (mainWindow.hostStatus.CheckInActual <= 0)
            {
                MessageBox.Show("\"Present QTY\" is wrong. Please reset.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (proposal.IsFinish)
            {
                MessageBox.Show("Voting completed for the proposal.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            Byte[] binBuffer = new Byte[9];
            if (!isVoteGoing)
            {
                // The secondary window gets the proposal index, the key prompt built by
                // keyTipsInit, and the display options before the device is told to start.
                SecondaryWindow.Access.TheSecondWindow.ExecuteVote(
                    proposal.Index,
                    textScreenKeyTips.Text,
                    checkBoxUseTime.IsChecked.Value,
                    checkBoxTimeTips.IsChecked.Value,
                    mainWindow.voteProcess.VoteTime,
                    checkBoxVoteCountTips.IsChecked.Value);

                // 初始化投票界面的投票器序号提示字符串
                SecondaryWindow.Access.TheSecondWindow.SetVoteKeyTipsVisibility(checkBoxKeyTips.IsChecked);

                timerCount = mainWindow.voteProcess.VoteTime;
                refreshTextBlockTime();

                //Start the timer
                mainWindow.voteProcess.ReceiveCount = 0x00;
                // ReceiveCount and VoteResultCount are zeroed before the execute packet goes out,
                // so progress starts from zero.
                if (checkBoxUseTime.IsChecked == true)
                {
                    dispatcherTimer.Start();
                }

                mainWindow.hostStatus.VoteResultCount = 0x00;
                buttonPollBegin.Content = "Finish";
                checkBoxUseTime.IsEnabled = false;
                textBoxVoteTime.IsEnabled = false;
                buttonPollTerminate.IsEnabled = true;
                btnStop.IsEnabled = false;

                refreshTextBoxVoteProcess(1);

                binBuffer[0] = 0x01;
                binBuffer[1] = Protocol.USB_PTC_VOTE_CONTROL;
                binBuffer[2] = Protocol.USB_PTC_VOTE;
                binBuffer[3] = Protocol.USB_PTC_VOTE_EXECUTE;

                // The fifth byte selects the ballot type: 0x00 for a plain vote and 0x01 to 0x04
                // for election modes 0 to 3. Any other election mode leaves 0xFF.
                Byte binBufferType = 0xFF;

                if (!proposal.IsVoteOrElect)
                {
                    binBufferType = 0x00;
                }
                else if (proposal.ElectMode == 0)
                {
                    binBufferType = 0x01;
                }
                else if (proposal.ElectMode == 1)
                {
                    binBufferType = 0x02;
                }
                else if (proposal.ElectMode == 2)
                {
                    binBufferType = 0x03;
                }
                else if (proposal.ElectMode == 3)
                {
                    binBufferType = 0x04;
                }

                binBuffer[4] = binBufferType;
                mainWindow.HidDevice2Write(binBuffer);
                isVoteGoing = true;
            }
            else
            {
                // The finish branch does not clear isVoteGoing or restore the controls;
                // VoteFinishEventHandler does both when the results arrive.
                dispatcherTimer.Stop();

                mainWindow.voteProcess.ReceiveCount = 0x00;
                binBuffer[0] = 0x01;
                binBuffer[1] = Protocol.USB_PTC_VOTE_CONTROL;
                binBuffer[2] = Protocol.USB_PTC_VOTE;
                binBuffer[3] = Protocol.USB_PTC_VOTE_FINISH;
                mainWindow.HidDevice2Write(binBuffer);
            }
        }

        private void checkBoxKeyTips_Click(object sender, RoutedEventArgs e)
        {
            // While a finished proposal's result is shown on the secondary screen, the key and
            // time toggles are not passed on, so the result view stays as it is.
            if (!proposal.IsFinish) // 如果在显示结果模式下就不屏蔽投票界面
            {
                SecondaryWindow.Access.TheSecondWindow.SetVoteKeyTipsVisibility(checkBoxKeyTips.IsChecked);
            }
        }

        private void checkBoxTimeTips_Click(object sender, RoutedEventArgs e)
        {
            if (!proposal.IsFinish)
            {
                SecondaryWindow.Access.TheSecondWindow.SetVoteTimeVisibility((bool)checkBoxTimeTips.IsChecked);
            }
        }

        /// <summary>
        /// The vote-count toggle is passed on whether or not the proposal is finished.
        /// </summary>
        private void checkBoxVoteCountTips_Click(object sender, RoutedEventArgs e)
        {
            SecondaryWindow.Access.TheSecondWindow.setVoteCountVisibility((bool)checkBoxVoteCountTips.IsChecked);
        }

        private void checkBoxSecondaryScreenShow_Click(object sender, RoutedEventArgs e)
        {
            RefreshSecondaryScreenTips();
        }

        /// <summary>
        /// Shows the current proposal's result on the secondary screen, using the chart style
        /// chosen in listBoxChartSerie by its index.
        /// </summary>
        private void buttonShowResult_Click(object sender, RoutedEventArgs e)
        {
            if (proposal != null)
            {
                SecondaryWindow.Access.TheSecondWindow.ExecuteProposalResult(proposal.Index, listBoxChartSerie.SelectedIndex);
            }
        }


        #region print


        /// <summary>
        /// Builds the print-side state: the font-size list, six result rows with legend brushes
        /// from application resources, and references to the named elements inside the
        /// application-level GridPrint. That grid is shared through Application.Current.Resources,
        /// so every refresh changes the same instance.
        /// </summary>
        void _printResourceInit()
        {
            printConfigControl = new PrintConfigControl();
            chartsExViewModel = new ChartsExViewModel();
            resultValue = new ResultValue[6];
            listFontSize = new List<double>();
            for (double fontSize = 16; fontSize <= 60; fontSize++)
            {
                listFontSize.Add(fontSize);
            }
            comboBoxPrintTitleFontSize.ItemsSource = listFontSize;
            comboBoxPrintTextFontSize.ItemsSource = listFontSize;

            for (int i = 0; i < 6; i++)
            {
                resultValue[i] = new ResultValue();
            }
            resultValue[0].ItemColor = (Brush)Application.Current.Resources["BrushLegend1"];
            resultValue[1].ItemColor = (Brush)Application.Current.Resources["BrushLegend2"];
            resultValue[2].ItemColor = (Brush)Application.Current.Resources["BrushLegend3"];
            resultValue[3].ItemColor = (Brush)Application.Current.Resources["BrushLegend4"];
            resultValue[4].ItemColor = (Brush)Application.Current.Resources["BrushLegend5"];
            resultValue[5].ItemColor = (Brush)Application.Current.Resources["BrushLegend6"];

            printConfigControl = new PrintConfigControl();

            printConfigControl.GridPrint = (Grid)Application.Current.Resources["GridPrint"];
            printConfigControl.resourceDictionary = printConfigControl.GridPrint.Resources;
            printConfigControl.chart = printConfigControl.GridPrint.FindVisualChildByName<Chart>("chart");
            printConfigControl.textBlockTitle = printConfigControl.GridPrint.FindVisualChildByName<TextBlock>("textBlockTitle");
            printConfigControl.gridResultText = printConfigControl.GridPrint.FindVisualChildByName<Grid>("gridResultText");
            printConfigControl.gridResultChart = printConfigControl.GridPrint.FindVisualChildByName<Grid>("gridResultChart");
            printConfigControl.stackPanelLegend = printConfigControl.GridPrint.FindVisualChildByName<StackPanel>("stackPanelLegend");
            printConfigControl.textBlockDetail = printConfigControl.GridPrint.FindVisualChildByName<TextBlock>("textBlockDetail");
            printConfigControl.textBlockFinishTime = printConfigControl.GridPrint.FindVisualChildByName<TextBlock>("textBlockFinishTime");
            printConfigControl.textBlockCheckInCount = printConfigControl.GridPrint.FindVisualChildByName<TextBlock>("textBlockCheckInCount");
            printConfigControl.textBlockVoteCount = printConfigControl.GridPrint.FindVisualChildByName<TextBlock>("textBlockVoteCount");
            printConfigControl.textBlockVotePass = printConfigControl.GridPrint.FindVisualChildByName<TextBlock>("textBlockVotePass");
        }

        void _printConfigDataInit()
        {
            // Config
            double fontSize = (double)printConfigControl.resourceDictionary["titleFontSize"];
            // Selecting by value works only when the stored size is one of the whole numbers 16 to
            // 60 in listFontSize.
            comboBoxPrintTitleFontSize.SelectedItem = fontSize;

            fontSize = (double)printConfigControl.resourceDictionary["textFontSize"];
            comboBoxPrintTextFontSize.SelectedItem = fontSize;

            SolidColorBrush scb = (SolidColorBrush)printConfigControl.resourceDictionary["foreground"];
            Color clr1 = scb.Color;

            // Each font-colour item is a PropertyInfo whose name is parsed as a colour; the first
            // one equal to the current foreground is selected.
            foreach (System.Reflection.PropertyInfo p in comboBoxPrintFontColor.Items)
            {
                Color clr2 = (Color)ColorConverter.ConvertFromString(p.Name);
                if (Color.Equals(clr2, clr1)) //  scb.Color = clr2
                {
                    comboBoxPrintFontColor.SelectedItem = p;
                    break;
                }
            }

            // The print font family starts as the secondary screen's text font.
            String strFontName = UserConfig.GetConfig(@"Config/SecondaryScreen/TextFontFamily");
            FontFamily fontFamily = new FontFamily(strFontName);

            comboBoxPrintFontFamily.SelectedItem = fontFamily;
        }

        /// <summary>
        /// Copies the print-option selections into the print grid's resource dictionary. A combo
        /// box with no selection leaves the earlier value for that key unchanged.
        /// </summary>
        void _printPrepareConfig()
        {
            double? fontSizeTitle = comboBoxPrintTitleFontSize.SelectedItem as double?;
            if (fontSizeTitle != null)
            {
                printConfigControl.resourceDictionary["titleFontSize"] = (double)fontSizeTitle;
            }

            double? fontSizeText = comboBoxPrintTextFontSize.SelectedItem as double?;
            if (fontSizeText != null)
            {
                printConfigControl.resourceDictionary["textFontSize"] = (double)fontSizeText;
            }

            System.Reflection.PropertyInfo pi = comboBoxPrintFontColor.SelectedItem as System.Reflection.PropertyInfo;
            if (pi != null)
            {
                Color clr = (Color)ColorConverter.ConvertFromString(pi.Name);
                SolidColorBrush scb = new SolidColorBrush(clr);
                printConfigControl.resourceDictionary["foreground"] = scb;
            }

            FontFamily fontFamily = comboBoxPrintFontFamily.SelectedItem as FontFamily;
            if (fontFamily != null)
            {
                printConfigControl.resourceDictionary["fontFamily"] = fontFamily;
            }
        }

        /// <summary>
        /// Rebuilds the chart rows from the proposal's results.
        /// </summary>
        void _printRefreshChartDataSource(Proposal proposal)
        {
            // Chart Data
            chartsExViewModel.ChartData.Clear();
            resultValue[0].ItemCount = (int)proposal.Result1;
            resultValue[1].ItemCount = (int)proposal.Result2;
            resultValue[2].ItemCount = (int)proposal.Result3;
            resultValue[3].ItemCount = (int)proposal.Result4;
            resultValue[4].ItemCount = (int)proposal.Result5;
            resultValue[5].ItemCount = (int)proposal.ResultNone;
            if (!proposal.IsVoteOrElect)
            {
                resultValue[0].Item = "Yes";
                resultValue[1].Item = "No";
                resultValue[2].Item = "Abstain";
                resultValue[3].Item = "";
                resultValue[4].Item = "";
                resultValue[5].Item = "Remain";
                // 设置了选项数目。Item1, Item2, Item3占坑，为什么不用Item4, Item5呢，因为Item4,Item5字符串要比Item3短,效果不好。Item3+Item4+Item5占坑效果好。
                for (int index = 0; index < 6; index++)
                {
                    // A plain vote charts rows 0, 1, 2 and 5 (Yes, No, Abstain, Remain), so rows 3
                    // and 4 are skipped here.
                    if (index != 3 && index != 4)
                    {
                        chartsExViewModel.ChartData.Add(resultValue[index]);
                    }
                }
                return;
            }
            else
            {
                resultValue[0].Item = proposal.ElectCandidate1 == "" ? "[Candidate 1]" : proposal.ElectCandidate1;
                resultValue[1].Item = proposal.ElectCandidate2 == "" ? "[Candidate 2]" : proposal.ElectCandidate2;
                resultValue[2].Item = proposal.ElectCandidate3 == "" ? "[Candidate 3]" : proposal.ElectCandidate3;
                resultValue[3].Item = proposal.ElectCandidate4 == "" ? "[Candidate 4]" : proposal.ElectCandidate4;
                resultValue[4].Item = proposal.ElectCandidate5 == "" ? "[Candidate 5]" : proposal.ElectCandidate5;
                resultValue[5].Item = "Remain";
                // 设置了选项数目。
                int counter = 5;
                // Elections chart the candidates only, without the Remain row: three rows for mode
                // 0 and five for the other modes.
                if (proposal.ElectMode == 0)
                {
                    counter = 3;
                }
                for (int index = 0; index < counter; index++)
                {
                    chartsExViewModel.ChartData.Add(resultValue[index]);
                }
            }
        }

        /// <summary>
        /// Writes all six legend labels and counts, including rows that
        /// _printRefreshLegendVisibility will collapse, so each key always holds a value.
        /// </summary>
        void _printRefreshLegendTips()
        {
            printConfigControl.resourceDictionary["strLegend1"] = resultValue[0].Item + " : ";
            printConfigControl.resourceDictionary["strLegend2"] = resultValue[1].Item + " : ";
            printConfigControl.resourceDictionary["strLegend3"] = resultValue[2].Item + " : ";
            printConfigControl.resourceDictionary["strLegend4"] = resultValue[3].Item + " : ";
            printConfigControl.resourceDictionary["strLegend5"] = resultValue[4].Item + " : ";
            printConfigControl.resourceDictionary["strLegend6"] = resultValue[5].Item + " : ";

            printConfigControl.resourceDictionary["strLegendResult1"] = resultValue[0].ItemCount.ToString();
            printConfigControl.resourceDictionary["strLegendResult2"] = resultValue[1].ItemCount.ToString();
            printConfigControl.resourceDictionary["strLegendResult3"] = resultValue[2].ItemCount.ToString();
            printConfigControl.resourceDictionary["strLegendResult4"] = resultValue[3].ItemCount.ToString();
            printConfigControl.resourceDictionary["strLegendResult5"] = resultValue[4].ItemCount.ToString();
            printConfigControl.resourceDictionary["strLegendResult6"] = resultValue[5].ItemCount.ToString();
        }

        /// <summary>
        /// With isAll every legend row is shown. Otherwise a vote shows rows 1 to 3 and 6, and an
        /// election shows rows 1 to 3 plus rows 4 and 5 unless ElectMode is 0, and never row 6.
        /// This matches the rows _printRefreshChartDataSource puts on the chart.
        /// </summary>
        void _printRefreshLegendVisibility(Proposal proposal, bool isAll)
        {

            if (isAll)
            {
                printConfigControl.resourceDictionary["visibilityLegend1"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend2"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend3"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend4"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend5"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend6"] = Visibility.Visible;
                return;
            }

            if (!proposal.IsVoteOrElect)
            {
                printConfigControl.resourceDictionary["visibilityLegend1"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend2"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend3"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend4"] = Visibility.Collapsed;
                printConfigControl.resourceDictionary["visibilityLegend5"] = Visibility.Collapsed;
                printConfigControl.resourceDictionary["visibilityLegend6"] = Visibility.Visible;
                return;
            }

            printConfigControl.resourceDictionary["visibilityLegend1"] = Visibility.Visible;
            printConfigControl.resourceDictionary["visibilityLegend2"] = Visibility.Visible;
            printConfigControl.resourceDictionary["visibilityLegend3"] = Visibility.Visible;
            if (proposal.ElectMode != 0)
            {
                printConfigControl.resourceDictionary["visibilityLegend4"] = Visibility.Visible;
                printConfigControl.resourceDictionary["visibilityLegend5"] = Visibility.Visible;
            }
            else
            {
                printConfigControl.resourceDictionary["visibilityLegend4"] = Visibility.Collapsed;
                printConfigControl.resourceDictionary["visibilityLegend5"] = Visibility.Collapsed;
            }
            printConfigControl.resourceDictionary["visibilityLegend6"] = Visibility.Collapsed;
        }

        /// <summary>
        /// Both series builders bind the category to ResultValue.Item and the value to
        /// ResultValue.ItemCount, and use print-specific data-point styles from application
        /// resources.
        /// </summary>
        PieSeries _printPreparePieSeries()
        {
            PieSeries pieSeries = new PieSeries();

            pieSeries.IndependentValueBinding = new Binding("Item");
            pieSeries.DependentValueBinding = new Binding("ItemCount");
            pieSeries.DataPointStyle = (Style)Application.Current.Resources["PieDataPointPrintStyle"];
            pieSeries.LegendItemStyle = null;
            return pieSeries;
        }

        ColumnSeries _printPrepareColumnSeries()
        {
            ColumnSeries columnSeries = new ColumnSeries();

            columnSeries.IndependentValueBinding = new Binding("Item");
            columnSeries.DependentValueBinding = new Binding("ItemCount");
            columnSeries.DataPointStyle = (Style)Application.Current.Resources["ColumnDataPointPrintStyle"];
            columnSeries.LegendItemStyle = null;
            return columnSeries;
        }

        /// <summary>
        /// Text mode only swaps grid visibility and returns, leaving any earlier series in place.
        /// Chart mode clears the chart and adds one new pie or column series over the current chart
        /// rows. The custom legend panel is shown only for the pie chart.
        /// </summary>
        void _printRefreshResultStyle()
        {
            ISeries series;

            if (radioPrintText.IsChecked == true)
            {
                printConfigControl.gridResultChart.Visibility = Visibility.Hidden;
                printConfigControl.gridResultText.Visibility = Visibility.Visible;
                return;
            }

            printConfigControl.gridResultText.Visibility = Visibility.Hidden;
            printConfigControl.gridResultChart.Visibility = Visibility.Visible;

            printConfigControl.chart.Series.Clear();
            if (radioPrintPie.IsChecked == true)
            {
                PieSeries pieSeries = _printPreparePieSeries();
                pieSeries.ItemsSource = chartsExViewModel.ChartData;
                printConfigControl.stackPanelLegend.Visibility = Visibility.Visible;
                series = pieSeries;
            }
            else
            {
                ColumnSeries columnSeries = _printPrepareColumnSeries();
                columnSeries.ItemsSource = chartsExViewModel.ChartData;
                printConfigControl.stackPanelLegend.Visibility = Visibility.Hidden;
                series = columnSeries;
            }
            printConfigControl.chart.Series.Add(series);
        }

        void _printRefreshContent()
        {

            // Fills the printed text from the values stored on the proposal at finish, not from
            // the live host status.
            printConfigControl.textBlockTitle.Text = proposal.Title;
            printConfigControl.textBlockDetail.Text = proposal.Detail;
            printConfigControl.textBlockFinishTime.Text = " " + proposal.FinishTime.ToString();

            string strFormat = "";
            // Absent is attendees minus present; below, Remain is present minus voted.
            int remainCount = (int)(proposal.CheckInShould - proposal.CheckInActual);
            strFormat = String.Format("  Attendee: {0:d}, Present: {1:d}, Absent: {2:d}", proposal.CheckInShould, proposal.CheckInActual, remainCount);
            printConfigControl.textBlockCheckInCount.Text = strFormat;

            strFormat = "";
            remainCount = (int)(proposal.CheckInActual - proposal.VoteResultActual);
            strFormat = String.Format("  Voted: {0:d}, Remain: {1:d}", proposal.VoteResultActual, remainCount);
            printConfigControl.textBlockVoteCount.Text = strFormat;

            strFormat = "";
            if (!proposal.IsVoteOrElect)
            {
                // A pass line is written only for plain votes with the rate check on or unset, and
                // only when both counts are non-zero. Otherwise the text stays empty. For example,
                // 15 Yes with 20 attendees, VoteMode 0 and VoteRate 60 gives "Proposal passed"
                // with the rate 0.75 shown as a percentage.
                if (proposal.VoteIsRateEnable == true || proposal.VoteIsRateEnable == null)
                {
                    String strRateTips = "";
                    float passRate = 0.0f;
                    if (proposal.CheckInActual != 0 && proposal.CheckInShould != 0)
                    {
                        if (proposal.VoteMode == 0)
                        {
                            passRate = (float)proposal.Result1.Value / proposal.CheckInShould.Value;
                            strRateTips = "(Favour/Attendee)";
                        }
                        else if (proposal.VoteMode == 1)
                        {
                            passRate = (float)proposal.Result1.Value / proposal.CheckInActual.Value;
                            strRateTips = "(Favour/Present)";
                        }
                        if (passRate >= (proposal.VoteRate.Value / 100.0f))
                        {
                            strFormat = String.Format("Proposal passed\nPassing{0:s} : {1:P}.", strRateTips, passRate);
                        }
                        else
                        {
                            strFormat = String.Format("Proposal rejected\nPassing{0:s} : {1:P}.", strRateTips, passRate);
                        }
                    }
                }
                printConfigControl.resourceDictionary["visibilityVotePass"] = (checkBoxPrintVotePass.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                printConfigControl.resourceDictionary["visibilityVotePass"] = Visibility.Collapsed;
            }
            printConfigControl.textBlockVotePass.Text = strFormat;


            // Each optional section of the sheet is shown or collapsed through a resource key that
            // follows its print checkbox.
            printConfigControl.resourceDictionary["visibilityDetail"] = (checkBoxPrintDetail.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
            printConfigControl.resourceDictionary["visibilityFinishTime"] = (checkBoxPrintFinishTime.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
            printConfigControl.resourceDictionary["visibilityCheckInCount"] = (checkBoxPrintCheckInCount.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
            printConfigControl.resourceDictionary["visibilityVoteCount"] = (checkBoxPrintVoteCount.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Renders GridPrint into an XPS package held in memory and shows it in the document
        /// viewer.
        /// </summary>
        void _printShowToViewer()
        {
            //Define a memory Stream Object
            MemoryStream msFixedDocument = new MemoryStream();

            //Create package
            System.IO.Packaging.Package generatedPackage = System.IO.Packaging.Package.Open(
                msFixedDocument, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);

            //New in-memory document uri
            Uri documentUri = new Uri("pack://InMemoryDocument.xps");

            // Any package left under the same pack URI by an earlier refresh is removed first,
            // because PackageStore.AddPackage does not accept a URI that is already registered.
            if (System.IO.Packaging.PackageStore.GetPackage(documentUri) != null)
            {
                System.IO.Packaging.PackageStore.RemovePackage(documentUri);
            }

            //Add package to packageStore using URI
            System.IO.Packaging.PackageStore.AddPackage(documentUri, generatedPackage);

            //Create XpsDocument
            System.Windows.Xps.Packaging.XpsDocument xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(
                generatedPackage, System.IO.Packaging.CompressionOption.Fast, documentUri.AbsoluteUri);

            //Get XPS document writer
            System.Windows.Xps.XpsDocumentWriter xpsWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument);

            //Write visual to writer
            xpsWriter.Write(printConfigControl.GridPrint);

            //Set documents
            docViewer.Document = xpsDocument.GetFixedDocumentSequence();
            // The viewer gets the fixed document sequence and is zoomed so a whole page height
            // fits.
            docViewer.FitToHeight();

            //Close document
            xpsDocument.Close();
        }

        /// <summary>
        /// Rebuilds the print sheet in order: options, chart rows, text, legends and series, then
        /// layout, then the XPS preview. Layout runs once with all legend rows visible and again
        /// with the final visibility; UpdateLayout runs both passes at once, so the XPS writer sees
        /// the current sizes.
        /// </summary>
        void _printRefreshPage()
        {
            if (proposal == null)
            {
                MessageBox.Show("NO proposal!");
                return;
            }

            _printPrepareConfig();
            _printRefreshChartDataSource(proposal);
            _printRefreshContent();

            _printRefreshLegendVisibility(proposal, true);
            _printRefreshLegendTips();
            _printRefreshResultStyle();
            printConfigControl.GridPrint.UpdateLayout();

            _printRefreshLegendVisibility(proposal, false);
            printConfigControl.GridPrint.UpdateLayout();

            _printShowToViewer();
        }

        private void buttonRefreshViewer_Click(object sender, RoutedEventArgs e)
        {
            _printRefreshPage();
        }

        /// <summary>
        /// Saving needs a preview to exist first. The file is written from GridPrint as it is at
        /// save time, not from the document in the viewer, with maximum compression; any failure is
        /// shown as a message.
        /// </summary>
        private void buttonSaveToXPS_Click(object sender, RoutedEventArgs e)
        {
            FixedDocumentSequence doc = docViewer.Document as FixedDocumentSequence;
            if (doc == null)
            {
                MessageBox.Show("!!");
                return;
            }

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // The suggested file name is the proposal title followed by "(Result)".
            dlg.FileName = proposal.Title+"(Result)";
            dlg.Filter = "XPS Document(*.xps)|*.xps";
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    using (System.Windows.Xps.Packaging.XpsDocument xpsd = new System.Windows.Xps.Packaging.XpsDocument(dlg.FileName, FileAccess.Write, System.IO.Packaging.CompressionOption.Maximum))
                    {
                        System.Windows.Xps.XpsDocumentWriter xw = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsd);
                        xw.Write(printConfigControl.GridPrint);
                        xpsd.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                }
            }
        }
        
   
        #endregion

        
    }
}
