/*
 * Runs a staged startup sequence on a worker thread, then shows a login form that decides whether
 * the prepared main window opens. When the window first renders, it builds the MainWindow and
 * starts a thread that sets up cameras, loads the user configuration, opens the USB devices
 * through that main window, looks for a secondary screen and loads project data. Each step's
 * status text reaches the UI through Dispatcher.Invoke on delegates stored in fields. The last
 * step starts the front storyboard, whose completion plays the login storyboard and focuses the
 * user-name box. A correct user name and password hand the same MainWindow to the application and
 * close the splash.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;

using ShaderEffectLibrary;
using CommonModule;
using EF_DAL;
using USBDriver;


namespace Wireless_Conference_System
{
    /// <summary>
    /// SplashWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SplashWindow : Window
    {        
        private Thread loadingThread;
        private Storyboard Showboard;
        private Storyboard Hideboard;
        private Storyboard WindowFrameStoryboard;

        // 当上下文切换到NewThraed线程时，调用show方法委托，并传入msg，更新窗口的数据显示
        // 委托-----------------------------------------------
        private ShowDelegate showDelegate;
        /// <summary>
        /// These delegates are created once in the constructor so the loading thread can pass them
        /// to Dispatcher.Invoke, which runs the target methods on the UI thread that owns the
        /// controls.
        /// </summary>
        private HideDelegate hideDelegate;
        private ChangeDelegate changeDelegate;
        private ChangeTextColor changeColorDelegate;
        private ShowStoryBoardDelegate showStoryBoardDelegate;
        // 委托区域结束---------------------------------------

        private MainWindow mw;

        public SplashWindow()
        {
            InitializeComponent();

            // 委托-----------------------------------------------
            showDelegate = new ShowDelegate(showText);
            hideDelegate = new HideDelegate(hideText);
            changeDelegate = new ChangeDelegate(changeText);
            changeColorDelegate = new ChangeTextColor(changeTextColor);
            showStoryBoardDelegate = new ShowStoryBoardDelegate(showStoryBoard);
            // 委托区域结束---------------------------------------
            
            Showboard = Resources["showStoryBoard"] as Storyboard;
            Hideboard = Resources["HideStoryBoard"] as Storyboard;
            WindowFrameStoryboard = Resources["windowFrameStoryboard"] as Storyboard;
        }

        // 改变窗体文字
        private void showText(string txt)
        {
            txtLoading.Text = txt;
            // The text is set before Showboard starts, so the animation reveals the new message
            // rather than the old one.
            this.BeginStoryboard(Showboard);
        }

        // 隐藏窗体文字
        private void hideText()
        {
            this.BeginStoryboard(Hideboard);
        }

        // 改变窗体文字
        private void changeText(string txt)
        {
            txtLoading.Text = txt;
        }

        // 改变文字颜色
        private void changeTextColor()
        {
            this.BeginStoryboard(WindowFrameStoryboard);
        }

        private void showStoryBoard()
        {
            Storyboard story = this.Resources["frontStoryboard"] as Storyboard;
            this.BeginStoryboard(story);
        }

        // 加载线程
        private void load()
        {
            //---------------------------------------
            // 设置初始参数
            CameraTrack.CameraArrayInit();
            // Every step follows the same timing: show the message, wait 500 ms, do the work, on
            // failure recolor and extend the text and wait 1000 ms, then hide and wait 300 ms.
            Thread.Sleep(300);


            //--------------------------------------
            // 源据库加载
            string msg = "Loading configuration document...";
            // Dispatcher.Invoke is synchronous, so the loading thread waits until the UI thread
            // has applied the text, and the following Sleep is time the message is actually on
            // screen.
            this.Dispatcher.Invoke(showDelegate, msg);
            Thread.Sleep(500);
            
            // 加载用户配置文档
            Exception exLoadDocument = UserConfig.LoadDocument();
            // A non-null result means the load failed; the exception is only reported through the
            // message and the sequence carries on to the next step.
            if (exLoadDocument != null)
            {
                // 提示错误信息
                msg += "\nFailed to load. Restore to default setup.";
                // The color storyboard starts before the text changes, so the appended error line
                // appears in the alert styling.
                this.Dispatcher.Invoke(changeColorDelegate);
                this.Dispatcher.Invoke(changeDelegate, msg);
                Thread.Sleep(1000);
            }
            this.Dispatcher.Invoke(hideDelegate);
            Thread.Sleep(300);

            //---------------------------------------
            //	寻找主控设备
            msg = "Searching for main controller...";
            this.Dispatcher.Invoke(showDelegate, msg);
            Thread.Sleep(500);
            // mw is assigned in Window_ContentRendered before this thread starts, so it is set by
            // the time this line runs. A failure extends the text with no separator, giving
            // "Searching for main controller...No device found.".
            if (mw.usbEquipment.OpenDevices() == false)
            {
                // 提示错误信息
                msg += "No device found.";
                this.Dispatcher.Invoke(changeColorDelegate);
                this.Dispatcher.Invoke(changeDelegate, msg);
                Thread.Sleep(1000);
                this.Dispatcher.Invoke(hideDelegate);
            }
            else
            {
                // The success path also appends to the message but skips the color change and
                // pauses only 200 ms before hiding.
                msg += "Success!";
                this.Dispatcher.Invoke(changeDelegate, msg);
                Thread.Sleep(200);
                this.Dispatcher.Invoke(hideDelegate);
            }
            Thread.Sleep(300);

            //--------------------------------------
            //	第二屏（投影）识别
            msg = "Searching for secondary screen...";
            this.Dispatcher.Invoke(showDelegate, msg);
            Thread.Sleep(500);
            // ScreenInitialize runs before SecondaryScreen is read; a null value is treated as "no
            // secondary screen found".
            Monitors.ScreenInitialize();

            // 如果无第二屏则提示
            if (Monitors.SecondaryScreen == null) 
            {
                msg += "No secondary screen found.";
                this.Dispatcher.Invoke(changeColorDelegate);
                this.Dispatcher.Invoke(changeDelegate, msg);
                Thread.Sleep(1000);
            }
            this.Dispatcher.Invoke(hideDelegate);
            Thread.Sleep(300);

            //--------------------------------------
            // 用户源据加载
            msg = "Loading user data...";
            this.Dispatcher.Invoke(showDelegate, msg);
            Thread.Sleep(500);
            // The exception variable is reused for the project data result. The same
            // null-means-success rule applies.
            exLoadDocument = ProjectData.DataInitial();
            if (exLoadDocument != null)
            {
                msg += "Failed to load.";
                this.Dispatcher.Invoke(changeColorDelegate);
                this.Dispatcher.Invoke(changeDelegate, msg);
                Thread.Sleep(1000);
            }
            this.Dispatcher.Invoke(hideDelegate);
            Thread.Sleep(300);
            // This is the only trigger for the login stage: frontStoryboard_Completed chains
            // LoadStoryboard, and that storyboard's completion moves focus to the user-name box.
            this.Dispatcher.Invoke(showStoryBoardDelegate);
        }

        // 改变文字内容的委托
        private delegate void ChangeDelegate(string tex);
        // 隐藏文字和动画的委托   
        private delegate void HideDelegate();
        // 显示文字以及动画委托定义 
        private delegate void ShowDelegate(string txt);
        // 改变文字颜色
        private delegate void ChangeTextColor();
        // 开始动画
        private delegate void ShowStoryBoardDelegate();

        // 窗体载入事件
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        // 窗体显示事件，开始执行线程
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // 创建线程
            mw = new MainWindow();
            // The MainWindow is built here on the UI thread, because WPF windows belong to the
            // thread that creates them. The loading thread only uses it through mw.usbEquipment.
            loadingThread = new Thread(load);
            // 启动线程
            loadingThread.Start();
        }

        // 让窗体可以被拖动
        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which is why it is called from the
            // MouseLeftButtonDown handler.
            DragMove();
        }

        /// <summary>
        /// The storyboards are chained through Completed events, so the login panel animates only
        /// after the front animation has finished.
        /// </summary>
        private void frontStoryboard_Completed(object sender, EventArgs e)
        {
            Storyboard story = this.Resources["LoadStoryboard"] as Storyboard;
            this.BeginStoryboard(story);
        }

        private void LoadStoryboard_Completed(object sender, EventArgs e)
        {
            textUserName.Focus();
        }

        // 登录前检查
        private int PreOperatorLoad()
        {
            // Return codes are 0 for success, 1 for an empty name, 2 for an unknown user and 3 for
            // a wrong password. OperatorLoad maps codes 1 to 3 to tip texts.
            if (textUserName.Text == "")
            {
                return 1;
            }
            
            Operator op = null; 
            // 得到login Operator 的集合
            foreach (Operator op_Select in ProjectData.OperatorData)
            {
                // The name comparison is exact and case-sensitive, and the break keeps the first
                // match if several operators share a name.
                if (op_Select.UserName == textUserName.Text)
                {
                    op = op_Select;
                    break;
                }
            }
            if (op == null)
            {
                return 2;
            }
            else
            {
                //取到用户输入的密码
                string password = textPassword.Password;
                //判断Md5是否和LoginOperator相同
                if (op.Password != CommonHelper.GetMD5(password))
                {
                    // The stored password is compared with the MD5 of the typed text, so stored
                    // values must be in the same form GetMD5 returns. For example, an empty
                    // password is hashed too and is rejected unless it matches.
                    return 3;
                }
                return 0;
            }
        }

        // 显示主窗体界面
        private void ShowMainWindow()
        {
            // The main window is set before the splash closes, so the application treats mw rather
            // than this window as its main window.
            Application.Current.MainWindow = mw;
            mw.Show();
            this.Close();
        }

        // 登录主窗体
        private void OperatorLoad()
        {
            // The login check runs on the UI thread and reads ProjectData.OperatorData.
            int loginResult = PreOperatorLoad();
            if (loginResult == 0)
            {
                ShowMainWindow();
            }
            else
            {
                // 提示用户
                if (loginResult == 1)
                {
                    textTip.Text = "Please input user name!";
                }
                else if(loginResult == 2)
                {
                    textTip.Text = "Invalid user!";
                }
                else if (loginResult == 3)
                {
                    textTip.Text = "Invalid password!";
                }
                // The tip storyboard plays for every failure code, after the text for that code
                // has been set.
                Storyboard story = Resources["textTipStoryboard"] as Storyboard;
                this.BeginStoryboard(story);
            }
        }

        // load按钮点击事件
        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            OperatorLoad();
        }

        // Enter回车操作
        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter anywhere in the grid takes the same login path as the button.
            if (e.Key == Key.Return)
            {
                OperatorLoad();
            }
        }
    }
}
