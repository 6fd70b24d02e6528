/*
 * Drives a WPF window on the secondary monitor, or on the primary one when no secondary is known,
 * that shows free text, a timed check-in, a timed vote, or a pie or column chart of a finished
 * proposal's results. Public command methods fill text blocks and the shared voteStatus object,
 * record the target state with SetState, then call RefreshWindowVisualState, which stops the
 * countdown and switches gridRoot to the visual state named after the enum value. Timer, count and
 * visibility values reach the screen through bindings to voteStatus that are set up once in the
 * constructor. One DispatcherTimer and one timerCount serve both check-in and vote, so only one
 * countdown runs at a time.
 */
namespace SecondaryWindow
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Data;
    using Microsoft.Win32;
    using CustomControlLibrary;
    using CommonModule;
    using EF_DAL;
    using System.Windows.Shapes;
    using Ellipse = System.Windows.Shapes.Ellipse;
    using Rectangle = System.Windows.Shapes.Rectangle;

    /// <summary>
    /// SecondWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SecondWindow : Window
    {
        /// <summary>
        /// Taken from the window's resources in the constructor with an "as" cast, so it is null if
        /// that resource is missing or of another type; LoadAndEffectUserConfig writes through it
        /// without a check.
        /// </summary>
        private ScreenPreview _screenPreview;
        /// <summary>
        /// Current screen mode; SetState only records it, and RefreshWindowVisualState uses its
        /// ToString() as the visual state name, so each enum member needs a matching state in
        /// gridRoot.
        /// </summary>
        private WindowVisualState windowVisualState;
        //Chart 用的数据
        private ChartsExViewModel chartsExViewModel = new ChartsExViewModel();
        /// <summary>
        /// Six reused chart entries: indices 0-4 hold result or candidate 1-5 and index 5 holds
        /// ResultNone ("Remain"); each keeps the legend brush assigned to its index in the
        /// constructor.
        /// </summary>
        private ResultValue[] resultValue = new ResultValue[6];
        //Timer 用的数据
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// Seconds left in the running countdown, shared by check-in and vote; ExecuteVote and
        /// ExecuteCheckIn overwrite it, and each tick decrements it and copies it into voteStatus.
        /// </summary>
        private int     timerCount = 600;       //  专用倒计时值
        //Status 用的数据
        private VoteStatus voteStatus = new VoteStatus();

        /// <summary>
        /// Builds the window, places it on a screen, wires the bindings and the one-second timer,
        /// and creates the six chart entries with fixed colours BrushLegend1 to BrushLegend6.
        /// </summary>
        public SecondWindow()
        {
            InitializeComponent();
            SetWindowPosition();
            _screenPreview = this.Resources["ScreenPreviewResource"] as ScreenPreview;

            //  初始化数据绑定
            SetBindings();

            //  倒计时 Timer 设置
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(1000);//设置每秒进行Tick
            // The handler is attached once here; later commands only start or stop the timer, so
            // no handler is added twice.
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);

            //  Char 用的 Value
            for (int i = 0; i < 6; i++)
            {
                resultValue[i] = new ResultValue();
            }
            // The "as" cast leaves ItemColor null when a BrushLegend resource is absent or not a
            // Brush.
            resultValue[0].ItemColor = Application.Current.Resources["BrushLegend1"] as Brush;
            resultValue[1].ItemColor = Application.Current.Resources["BrushLegend2"] as Brush;
            resultValue[2].ItemColor = Application.Current.Resources["BrushLegend3"] as Brush;
            resultValue[3].ItemColor = Application.Current.Resources["BrushLegend4"] as Brush;
            resultValue[4].ItemColor = Application.Current.Resources["BrushLegend5"] as Brush;
            resultValue[5].ItemColor = Application.Current.Resources["BrushLegend6"] as Brush;
        }

        #region Public Functions
        /// <summary>
        /// 设置次屏幕在多显示器中的位置。
        /// </summary>
        public void SecondaryScreenChanged()
        {
            // Called from outside when the monitor setup changes, so the window moves to the
            // current secondary or primary working area.
            SetWindowPosition();
        }
        /// <summary>
        /// 初始：载入并应用用户配置。
        /// </summary>
        public void LoadAndEffectUserConfig()
        {
            string configString = "";
            //  屏幕背景色
            configString = UserConfig.GetConfig("Config/SecondaryScreen/Background");
            _screenPreview.Background =
                (Color)ColorConverter.ConvertFromString(configString);
            //  屏幕前景（字体）色
            configString = UserConfig.GetConfig("Config/SecondaryScreen/Foreground");
            _screenPreview.Foreground =
                (Color)ColorConverter.ConvertFromString(configString);
            //  标题字体
            configString = UserConfig.GetConfig("Config/SecondaryScreen/TitleFontFamily");
            _screenPreview.TitleFontFamily = new FontFamily(configString);
            //  内容字体
            configString = UserConfig.GetConfig("Config/SecondaryScreen/TextFontFamily");
            _screenPreview.TextFontFamily = new FontFamily(configString);
            //  标题字体大小
            configString = UserConfig.GetConfig("Config/SecondaryScreen/TitleFontSize");
            _screenPreview.TitleFontSize = Convert.ToDouble(configString);
            //  内容字体大小
            configString = UserConfig.GetConfig("Config/SecondaryScreen/TextFontSize");
            _screenPreview.TextFontSize = Convert.ToDouble(configString);
            //  标题文本对齐
            configString = UserConfig.GetConfig("Config/SecondaryScreen/TitleAlignment");
            _screenPreview.TitleAlignment = 
                (TextAlignment)Enum.Parse(typeof(TextAlignment), configString);
            //  内容文本对齐
            configString = UserConfig.GetConfig("Config/SecondaryScreen/TextAlignment");
            _screenPreview.TextAlignment =
                (TextAlignment)Enum.Parse(typeof(TextAlignment), configString);
            //  标题文本
            configString = UserConfig.GetConfig("Config/SecondaryScreen/StringTitle");
            textBlockTitle.Text = configString;
            //  内容文本
            configString = UserConfig.GetConfig("Config/SecondaryScreen/StringText");
            textBlockText.Text = configString;
        }
        /// <summary>
        /// 停止签到或投票，回到初始状态。
        /// </summary>
        public void StopCheckInorVote()
        {
            // Acts only during check-in or vote; in Initial or Result this call changes nothing
            // and leaves any timer as it is.
            if (windowVisualState == WindowVisualState.CheckIn || windowVisualState == WindowVisualState.Vote)
            {
                SetState(WindowVisualState.Initial);
                RefreshWindowVisualState(false);
            }
        }
        /// <summary>
        /// 命令：显示文本
        /// </summary>
        /// <param name="title">标题文本</param>
        /// <param name="text">内容文本</param>
        public void ExecuteShow(string title, string text)
        {
            this.textBlockTitle.Text = title;
            this.textBlockText.Text = text;
            // Returning to Initial goes through RefreshWindowVisualState(false), which also stops
            // a countdown left running.
            SetState(WindowVisualState.Initial);
            RefreshWindowVisualState(false);
        }
        /// <summary>
        /// 命令：开始投票
        /// </summary>
        /// <param name="proposalIndex">议题序号</param>
        /// <param name="keyTips"></param>
        /// <param name="isUseTime"></param>
        /// <param name="isTimeVisible"></param>
        /// <param name="timerCount"></param>
        /// <param name="isCountVisible"></param>
        public void ExecuteVote(int proposalIndex, string keyTips, bool isUseTime,
            bool isTimeVisible, int timerCount, bool isCountVisible)
        {
            // First() throws InvalidOperationException when no proposal has this index, so the
            // caller must pass an existing index.
            Proposal proposal = CommonModule.ProjectData.ProposalData
                            .Where(n => n.Index == proposalIndex).First();
            //  属性初始化
            voteStatus.IsVoteUseTime = isUseTime;
            voteStatus.IsVoteTimeVisible = isTimeVisible;
            voteStatus.VoteTimeCount = timerCount;
            voteStatus.VoteCount = 0;
            voteStatus.IsVoteCountVisible = isCountVisible;
            // The parameter hides the field of the same name, so "this." is needed to load the
            // countdown start value.
            this.timerCount = timerCount;

            // The d3 format pads to at least three digits, e.g. 0 shows as "Voted : 000", and
            // larger counts such as 1234 print in full.
            textBlockVoteCount.Text = string.Format("Voted : {0:d3}", voteStatus.VoteCount);
            textBlockVoteTitle.Text = proposal.Title;
            textBlockVoteText.Text = proposal.Detail;
            textBlockVoteKeyTips.Text = keyTips;
            textBlockVoteProcess.Text = "Please start voting";

            //  为了解决空textBox折行的问题，空 textBox 直接隐藏
            if (textBlockVoteText.Text == "") { textBlockVoteText.Visibility = Visibility.Collapsed; }
            else { textBlockVoteText.Visibility = Visibility.Visible; }
            
            //显示投票元素、隐藏签到元素
            SetState(WindowVisualState.Vote);

            //状态刷新，并启动 timer
            RefreshWindowVisualState(false);
            // The timer is started after RefreshWindowVisualState(false), because that call stops
            // it; reversing the two would leave the countdown stopped.
            if (voteStatus.IsVoteUseTime)
            {
                dispatcherTimer.Start();
            }
        }
        /// <summary>
        /// 命令：开始签到
        /// </summary>
        public void ExecuteCheckIn(bool isUseTime, bool isTimeVisible, int timerCount, bool isCountVisible)
        {
            //  属性初始化
            voteStatus.IsCheckInUseTime = isUseTime;
            voteStatus.IsCheckInTimeVisible = isTimeVisible;
            voteStatus.CheckInTimeCount = timerCount;
            voteStatus.CheckInCount = 0;
            voteStatus.IsCheckInCountVisible = isCountVisible;
            // Loads the shared countdown; a vote countdown still pending is replaced, and the
            // refresh below stops the timer before it is restarted.
            this.timerCount = timerCount;

            // Shows the reset count, e.g. "Present : 000", before any sign-ins arrive.
            textBlockCheckCount.Text = string.Format("Present : {0:d3}", voteStatus.CheckInCount);

            //  默认签到文本
            textBlockCheckInTitle.Text = "Please sign in";
            //  显示签到元素、隐藏投票元素
            SetState(WindowVisualState.CheckIn);

            //  状态刷新，并启动 timer
            RefreshWindowVisualState(false);
            // Same order rule as in ExecuteVote: start only after the refresh that stops the
            // timer.
            if (voteStatus.IsCheckInUseTime)
            {
                dispatcherTimer.Start();
            }
        }
        /// <summary>
        /// 命令：更新签到计数
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="isFinish"></param>
        public void SetCheckInCount(int Count, bool isFinish)
        {
            // Storing the count in voteStatus first keeps it there for both branches; the finished
            // branch also stops the countdown and hides the timer through the IsCheckInTimeVisible
            // binding.
            voteStatus.CheckInCount = Count;
            if (isFinish)   //  倒计时完成
            {
                dispatcherTimer.Stop();
                //  修改完成
                voteStatus.IsCheckInTimeVisible = false;
                textBlockCheckInTitle.Text = "Sign in completed.";
                textBlockCheckCount.Text = string.Format("Present : {0:d3}", voteStatus.CheckInCount);
            }
            else
            {
                textBlockCheckCount.Text = string.Format("Present : {0:d3}", voteStatus.CheckInCount);
            }
        }
        /// <summary>
        /// 命令：设置签到已倒计时时的可视性
        /// </summary>
        /// <param name="visibility"></param>
        public void SetCheckInTimeVisibility(bool visibility)
        {
            voteStatus.IsCheckInTimeVisible = visibility;
        }
        /// <summary>
        /// 命令：设置签到计数的可视性
        /// </summary>
        /// <param name="visibility"></param>
        public void setCheckInCountVisibility(bool visibility)
        {
            voteStatus.IsCheckInCountVisible = visibility;
        }
        /// <summary>
        /// 命令：设置投票关键字的可视性
        /// </summary>
        /// <param name="visible"></param>
        public void SetVoteKeyTipsVisibility(bool? visible)
        {
           
                // A null argument is treated like false and collapses the key tips.
                if (visible==true)
                    textBlockVoteKeyTips.Visibility = Visibility.Visible;
                else
                    textBlockVoteKeyTips.Visibility = Visibility.Collapsed;
            
             
        }
        
        /// <summary>
        /// 命令：设置投票已倒计时时的可视性
        /// </summary>
        /// <param name="visibility"></param>
        public void SetVoteTimeVisibility(bool visibility)
        {
            voteStatus.IsVoteTimeVisible = visibility;
        }
        /// <summary>
        /// 命令：设置投票计数的可视性
        /// </summary>
        /// <param name="visibility"></param>
        public void setVoteCountVisibility(bool visibility)
        {
            voteStatus.IsVoteCountVisible = visibility;
        }
        /// <summary>
        /// 命令：更新投票计数
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="isFinish"></param>
        public void SetVoteCount(int Count, bool isFinish)
        {
            // On finish the countdown stops, the timer is hidden through IsVoteTimeVisible and the
            // key tips are collapsed, since no more input is expected.
            voteStatus.VoteCount = Count;
            if (isFinish)   //  倒计时完成
            {
                dispatcherTimer.Stop();
                //  修改完成
                voteStatus.IsVoteTimeVisible = false;
                textBlockVoteProcess.Text = "Voting finish";
                textBlockVoteKeyTips.Visibility = Visibility.Collapsed;
                textBlockVoteCount.Text = string.Format("Voted : {0:d3}", voteStatus.VoteCount);
            }
            else
            {
                textBlockVoteCount.Text = string.Format("Voted : {0:d3}", voteStatus.VoteCount);
            }
        }
        /// <summary>
        /// 命令：投票过后显示选举统计及结果
        /// </summary>
        /// <param name="proposalIndex"></param>
        /// <param name="Kind"></param>
        public void ExecuteProposalResult(int proposalIndex, int Kind)
        {
            // The steps must run in this order: chartResultValueRefresh fills resultValue and
            // ChartData, which the legend step then reads for its labels and counts. Any step
            // returning false, an unfinished proposal included, leaves the window in its current
            // state.
            Proposal proposal = CommonModule.ProjectData.ProposalData
                            .Where(n => n.Index == proposalIndex).First();
            //  需要值刷新成功
            if (!chartResultValueRefresh(proposal))
            {
                return;
            }
            //  需要刷新图例成功
            if (!chartLegendTipsRefresh(proposal))
            {
                return;
            }
            //  需要选中图表刷新成功
            if (Kind == 0)  //  0-PieChart
            {
                // Kind 0 selects the pie chart and 1 the column chart; the other chart is
                // collapsed first so that only one is visible.
                chartResultColumn.Visibility = Visibility.Collapsed;
                if (!ChartPieRefresh(proposal)) 
                { return; }
                chartResultPie.Visibility = Visibility.Visible;
            }
            else if (Kind == 1)  //  1-ColumnChart
            {
                chartResultPie.Visibility = Visibility.Collapsed;
                if (!ChartColumnRefresh(proposal))
                { return; }
                chartResultColumn.Visibility = Visibility.Visible;
            }
            else
            {
                // Any other Kind returns here, after the values and legends were already refreshed
                // but without switching the screen to Result.
                return;
            }
            //  操作完美成功
            textBlockResultTitle.Text = proposal.Title;
            // Result is reached only after all refresh steps succeed; the refresh also stops a
            // running countdown.
            SetState(WindowVisualState.Result);
            RefreshWindowVisualState(false);
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Binds the timer texts and visibilities to voteStatus, so the command methods and the
        /// tick handler change those properties rather than the controls themselves.
        /// </summary>
        private void SetBindings()
        {
            //  签到计时 Binding
            Binding biCheckInTimeCountBinding = new Binding
            {
                Source = voteStatus,
                Path = new PropertyPath("CheckInTimeCount"),
                Converter = new IntToTimeConverter()
            };
            // IntToTimeConverter turns the remaining seconds held in CheckInTimeCount into the
            // displayed timer text.
            textBlockCheckInTime.SetBinding(TextBlock.TextProperty, biCheckInTimeCountBinding);

            //  签到计时 Visibility Binding
            MultiBinding mbCheckInTimeVisibilityBinding01 = new MultiBinding
            {
                Converter = new BooleanToVisibilityMultiConverter()
            };
            // The check-in timer's visibility depends on two flags together, whether a timer is
            // used and whether it is to be shown, combined by BooleanToVisibilityMultiConverter.
            Binding biIsCheckInUseTime = new Binding("IsCheckInUseTime")
            {
                Source = voteStatus
            };
            Binding biIsCheckInTimeVisible = new Binding("IsCheckInTimeVisible")
            {
                Source = voteStatus
            };
            mbCheckInTimeVisibilityBinding01.Bindings.Add(biIsCheckInUseTime);
            mbCheckInTimeVisibilityBinding01.Bindings.Add(biIsCheckInTimeVisible);
            // The converter receives Visibility.Hidden here, while the vote timer gets
            // Visibility.Collapsed, so the two timers are given different parameters.
            mbCheckInTimeVisibilityBinding01.ConverterParameter = Visibility.Hidden;
            textBlockCheckInTime.SetBinding(TextBlock.VisibilityProperty, mbCheckInTimeVisibilityBinding01);
            
            //  签到计数 Visibility Binding
            Binding biIsCheckInCountVisible = new Binding{
                Source = voteStatus,
                Path = new PropertyPath("IsCheckInCountVisible"),
                Converter = new BooleanToVisibilityConverter()
            };
            // WPF's BooleanToVisibilityConverter maps true to Visible and false to Collapsed.
            textBlockCheckCount.SetBinding(TextBlock.VisibilityProperty, biIsCheckInCountVisible);

            //  投票计时 Binding
            Binding biVoteTimeCountBinding = new Binding
            {
                Source = voteStatus,
                Path = new PropertyPath("VoteTimeCount"),
                Converter = new IntToTimeConverter()
            };
            textBlockVoteTime.SetBinding(TextBlock.TextProperty, biVoteTimeCountBinding);

            //  投票计时 Visibility Binding
            MultiBinding mbVoteTimeVisibilityBinding01 = new MultiBinding
            {
                Converter = new BooleanToVisibilityMultiConverter()
            };
            Binding biIsVoteUseTime = new Binding("IsVoteUseTime")
            {
                Source = voteStatus
            };
            Binding biIsVoteTimeVisible = new Binding("IsVoteTimeVisible")
            {
                Source = voteStatus
            };
            mbVoteTimeVisibilityBinding01.Bindings.Add(biIsVoteUseTime);
            mbVoteTimeVisibilityBinding01.Bindings.Add(biIsVoteTimeVisible);
            // Parameter for the vote timer's converter; differs from the Hidden used for the
            // check-in timer.
            mbVoteTimeVisibilityBinding01.ConverterParameter = Visibility.Collapsed;
            textBlockVoteTime.SetBinding(TextBlock.VisibilityProperty, mbVoteTimeVisibilityBinding01);
                        
            //  投票计数 Visibility Binding
            Binding biIsVoteCountVisible = new Binding{
                Source = voteStatus,
                Path = new PropertyPath("IsVoteCountVisible"),
                Converter = new BooleanToVisibilityConverter()
            };
            // Same true-to-Visible, false-to-Collapsed mapping as the check-in count.
            textBlockVoteCount.SetBinding(TextBlock.VisibilityProperty, biIsVoteCountVisible);
        }

        private void SetState(WindowVisualState state)
        {
            windowVisualState = state;
        }
        private void goToState(string stateName)
        {
            VisualStateManager.GoToElementState(gridRoot, stateName, false);
        }
        /// <summary>
        /// Applies windowVisualState to gridRoot without transitions; every command passes false so
        /// the countdown stops on each switch, while Window_Loaded passes true and leaves the timer
        /// alone.
        /// </summary>
        private void RefreshWindowVisualState(bool isLoad)
        {
            if (isLoad == false) 
            { 
                dispatcherTimer.Stop();
            }
            VisualStateManager.GoToElementState(gridRoot, windowVisualState.ToString(), false);
        }
        /// <summary>
        /// 设置窗口位置。
        /// </summary>
        private void SetWindowPosition()
        {
            // Fills the working area of the secondary screen when there is one, otherwise of the
            // primary screen, by copying its X, Y, width and height.
            if (CommonModule.Monitors.SecondaryScreen != null)
            {
                //  更改窗口位置，为放到辅助屏幕。
                Left = CommonModule.Monitors.SecondaryScreen.WorkingArea.X;
                Top = CommonModule.Monitors.SecondaryScreen.WorkingArea.Y;
                Width = CommonModule.Monitors.SecondaryScreen.WorkingArea.Width;
                Height = CommonModule.Monitors.SecondaryScreen.WorkingArea.Height;
            }
            else
            {
                //  更改窗口位置，为放到主屏幕。
                Left = CommonModule.Monitors.PrimaryScreen.WorkingArea.X;
                Top = CommonModule.Monitors.PrimaryScreen.WorkingArea.Y;
                Width = CommonModule.Monitors.PrimaryScreen.WorkingArea.Width;
                Height = CommonModule.Monitors.PrimaryScreen.WorkingArea.Height;
            }
        }

        /// <summary>
        /// Shared guard for all chart steps: it needs the view model and a non-null proposal whose
        /// IsFinish is true.
        /// </summary>
        private bool canChartResultRefresh(Proposal proposal)
        {
            if (this.chartsExViewModel == null)
            {
                return false;
            }
            if (proposal == null || !proposal.IsFinish)
            {
                return false;
            }
            return true;
        }
        private bool chartResultValueRefresh(Proposal proposal)
        {
            if (!canChartResultRefresh(proposal))
            {
                return false;
            }
            // ChartData is cleared and refilled with the same six resultValue objects each time,
            // so colours stay tied to their index.
            this.chartsExViewModel.ChartData.Clear();
            // The results are read through .Value, which throws InvalidOperationException if any
            // of these nullable counts is null.
            resultValue[0].ItemCount = proposal.Result1.Value;
            resultValue[1].ItemCount = proposal.Result2.Value;
            resultValue[2].ItemCount = proposal.Result3.Value;
            resultValue[3].ItemCount = proposal.Result4.Value;
            resultValue[4].ItemCount = proposal.Result5.Value;
            resultValue[5].ItemCount = proposal.ResultNone.Value;
            if (!proposal.IsVoteOrElect)        //  议题
            {
                // A plain proposal uses indices 0, 1, 2 and 5 (Yes, No, Abstain, Remain); indices
                // 3 and 4 get empty labels and are skipped below.
                resultValue[0].Item = "Yes";
                resultValue[1].Item = "No";
                resultValue[2].Item = "Abstain";
                resultValue[3].Item = "";
                resultValue[4].Item = "";
                resultValue[5].Item = "Remain";
                //  推送赞成、反对、弃权及剩余数据
                for (int i = 0; i < 6; i++)
                {
                    if (i == 3 || i == 4) continue;
                    this.chartsExViewModel.ChartData.Add(this.resultValue[i]);
                }
            }
            else                                //  选举
            {
                // An empty candidate name is replaced by a numbered placeholder, e.g. an empty
                // ElectCandidate2 shows as "[Candidate 2]".
                resultValue[0].Item = proposal.ElectCandidate1 == "" ? "[Candidate 1]" : proposal.ElectCandidate1;
                resultValue[1].Item = proposal.ElectCandidate2 == "" ? "[Candidate 2]" : proposal.ElectCandidate2;
                resultValue[2].Item = proposal.ElectCandidate3 == "" ? "[Candidate 3]" : proposal.ElectCandidate3;
                resultValue[3].Item = proposal.ElectCandidate4 == "" ? "[Candidate 4]" : proposal.ElectCandidate4;
                resultValue[4].Item = proposal.ElectCandidate5 == "" ? "[Candidate 5]" : proposal.ElectCandidate5;
                resultValue[5].Item = "Remain";
                int dataCount = 5;
                // ElectMode 0 charts the first three candidates; any other mode charts all five.
                // "Remain" is never added for elections.
                if (proposal.ElectMode == 0)
                {
                    dataCount = 3;
                }
                //  #候选人推送
                for (int i = 0; i < dataCount; i++)
                {
                    this.chartsExViewModel.ChartData.Add(this.resultValue[i]);
                }
            }
            return true;
        }
        private bool chartLegendTipsRefresh(Proposal proposal)
        {
            if (!canChartResultRefresh(proposal))
            {
                return false;
            }
            if (!proposal.IsVoteOrElect)        //  议题
            {
                // Proposal legends show Yes, No, Abstain and Remain, so legends 4 and 5 are hidden
                // and legend 6 is shown.
                this.borderLegend4.Visibility = Visibility.Collapsed;
                this.borderLegend5.Visibility = Visibility.Collapsed;
                this.borderLegend6.Visibility = Visibility.Visible;
                //  显示是否通过
                float electRate = 0;
                string passStr = "";
                // A pass verdict is shown when VoteIsRateEnable is true or null; false leaves
                // passStr empty, which hides the verdict box below.
                if (proposal.VoteIsRateEnable == true || proposal.VoteIsRateEnable == null)
                {
                    string voteMode = "";
                    // Both attendance counts must be non-zero; otherwise no verdict is built, and
                    // the division by zero is avoided as well.
                    if (proposal.CheckInActual != 0 && proposal.CheckInShould != 0)
                    {
                        if (proposal.VoteMode == 0)
                        {
                            // VoteMode 0 divides votes in favour by attendees who should be
                            // present, 1 by those actually present; any other mode keeps rate 0
                            // and an empty label but is still compared below.
                            electRate = (float)(proposal.Result1 / (float)proposal.CheckInShould);
                            voteMode = "(Favour/Attendee)";
                        }
                        else if (proposal.VoteMode == 1)
                        {
                            electRate = (float)(proposal.Result1 / (float)proposal.CheckInActual);
                            voteMode = "(Favour/Present)";
                        }

                        // VoteRate is a percentage: with Result1 = 30, CheckInShould = 50 and
                        // VoteRate = 50, the rate is 0.6 against 0.5, so the text reads passed
                        // with the rate formatted as a percent (60.00 % under the current
                        // culture).
                        if (electRate >= (float)proposal.VoteRate / 100)
                        {
                            passStr = string.Format("Proposal passed\nPassing{0:s} : {1:P}.", voteMode, electRate);
                        }
                        else
                        {
                            passStr = string.Format("Proposal rejected\nPassing{0:s} : {1:P}.", voteMode, electRate);
                        }
                    }
                }
                // An empty passStr means no verdict applies and collapses BorderVotePass.
                this.textBlockVotePass.Text = passStr;
                //  隐藏显示
                if (passStr == "")
                {
                    this.BorderVotePass.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.BorderVotePass.Visibility = Visibility.Visible;
                }
            }
            else                                //  选举
            {
                // Election legends follow the charted count: 4 and 5 only in the five-candidate
                // mode, and legend 6 ("Remain") never.
                if (proposal.ElectMode == 0)
                {
                    this.borderLegend4.Visibility = Visibility.Collapsed;
                    this.borderLegend5.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.borderLegend4.Visibility = Visibility.Visible;
                    this.borderLegend5.Visibility = Visibility.Visible;
                }
                this.borderLegend6.Visibility = Visibility.Collapsed;
                this.textBlockVotePass.Text = "";
                this.BorderVotePass.Visibility = Visibility.Collapsed;
            }
            //  顶部数据提示
            textBoxLegend1.Text = resultValue[0].Item + " : ";
            textBoxLegend2.Text = resultValue[1].Item + " : ";
            textBoxLegend3.Text = resultValue[2].Item + " : ";
            textBoxLegend4.Text = resultValue[3].Item + " : ";
            textBoxLegend5.Text = resultValue[4].Item + " : ";
            textBoxLegend6.Text = resultValue[5].Item + " : ";
            //  顶部数异步据提示
            textBoxLegendResult1.Text = resultValue[0].ItemCount.ToString();
            textBoxLegendResult2.Text = resultValue[1].ItemCount.ToString();
            textBoxLegendResult3.Text = resultValue[2].ItemCount.ToString();
            textBoxLegendResult4.Text = resultValue[3].ItemCount.ToString();
            textBoxLegendResult5.Text = resultValue[4].ItemCount.ToString();
            textBoxLegendResult6.Text = resultValue[5].ItemCount.ToString();
            //  完成
            return true;
        }
        private bool ChartPieRefresh(Proposal proposal)
        {
            if (!canChartResultRefresh(proposal))
            {
                return false;
            }

            // Clearing ItemsSource before assigning the same ChartData collection makes the pie
            // chart take up the refilled data; setting the same reference again would not register
            // as a change.
            this.pieResult.ItemsSource = null;
            this.pieResult.ItemsSource = this.chartsExViewModel.ChartData;
            return true;
        }
        private bool ChartColumnRefresh(Proposal proposal)
        {
            if (!canChartResultRefresh(proposal))
            {
                return false;
            }

            // Same null-then-reassign step as for the pie, so the column chart rebinds to the
            // refilled ChartData.
            this.columnResult.ItemsSource = null;
            this.columnResult.ItemsSource = this.chartsExViewModel.ChartData;
            return true;
        }
        #endregion

        #region Windows Event Handlers
        /// <summary>
        /// Settings are applied only once the window has loaded, and the visual state is then set
        /// without stopping the timer.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadAndEffectUserConfig();
            RefreshWindowVisualState(true);
        }
        /// <summary>
        /// Placement is repeated once the window's native handle exists, in addition to the call in
        /// the constructor.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            SetWindowPosition();
        }
        /// <summary>
        /// 倒计时。计数递减、显示输出。
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            //  计数递减
            timerCount--;
            //  计数可用性判定
            if (timerCount <= 0)
            {
                // The count is decremented before this check, so starting from 1 one tick shows 0
                // and stops the timer; the value is still written out below.
                dispatcherTimer.Stop();
            }

            //  显示输出
            if (windowVisualState == WindowVisualState.CheckIn)
            {
                // Only the count for the current mode is updated; in other states the decrement
                // happens but nothing is shown.
                voteStatus.CheckInTimeCount = timerCount;
            }
            else if (windowVisualState == WindowVisualState.Vote)
            {
                voteStatus.VoteTimeCount = timerCount;
            }
        }
        #endregion
    }

  }
