/*
 * Runs the application's startup and shutdown around one main window. Construction logs a header,
 * creates the device manager and login controls, and starts a background worker that runs a fixed
 * list of initialization steps. The worker reports each step to a splash screen created in
 * Window_Initialized. When the worker completes, the window size and user role are applied and the
 * window is enabled. On closing, a database-record dialog can cancel the close; otherwise a second
 * worker runs release steps on a new splash. While the window is open, gridMain switches between
 * the device manager and login controls in response to their events.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Initialization;
using LanlaDor.Controller.Release;
using LanlaDor.Views.Component.Navigation;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Navigation.Pages;
using LanlaDor.Views.Production;
using SyvoMex;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static LanlaDor.Controller.ProductionController;

namespace LanlaDor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // GUI
        private Splashscreen m_splascreen;
        /// <summary>
        /// Set independently by Window_Loaded and by the opening splash's loading-completed event.
        /// checkWindowsHideAndClose acts only once both are true, so the two events can arrive in
        /// either order.
        /// </summary>
        private bool m_bWindowIsLoaded = false;
        private bool m_bSplashscrennLoadingCompleted = false;
        /// <summary>
        /// Created once in initializeComponent and reused. It is removed from and re-added to
        /// gridMain when the login control is shown, not recreated.
        /// </summary>
        private UcDeviceManagerMain deviceManagerInstance;
        private UcUserLogin login;
        /// <summary>
        /// Filled on the loading worker thread. Entries that do not implement IInitProcess are
        /// skipped and do not advance the progress value.
        /// </summary>
        List<object> m_initProcess;
        /// <summary>
        /// Read only in initialState, where true forces the current user's role to Administrator
        /// before the role-based load.
        /// </summary>
        private bool m_bIsAdmin = false;

        // Workers
        private BackgroundWorker workerLoading = new BackgroundWorker();
        /// <summary>
        /// Its handlers are attached in startReleaseSoftware, not in the constructor, so it has
        /// none until the window starts closing.
        /// </summary>
        private BackgroundWorker workerClosing = new BackgroundWorker();


        /// <summary>
        /// The loading worker is started after the GUI is built, and the initial state is applied
        /// once loading has completed.
        /// </summary>
        public MainWindow()
        {
            // Loads the XAML first, so gridMain exists before buildingGui adds controls to it.
            InitializeComponent();
            // Written before any other step, so the header comes ahead of the entries for this
            // run.
            logStartHeader();
            // Must come before the workers start: the loading worker's completion handler uses
            // deviceManagerInstance, which is created here.
            buildingGui();
            initializeWorkers();
        }

        private void buildingGui()
        {
            // A failure is logged and not rethrown, so the loading worker still starts afterwards.
            try
            {
                initializeComponent();
            }
            catch(Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Cannot initialize components and load initial state : {0}", ex.Message), EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
            }
        }


        private void initializeComponent()
        {
            LoggerHandler.getInstance().Logger.add(new LogItem(">Initialize components : Enter initializeComponent()", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));

            // The device manager's sign-in event and the login control's event share
            // Login_evUserSignIn, so sign-in takes the same steps from either source.
            deviceManagerInstance = new UcDeviceManagerMain(this);
            deviceManagerInstance.evLoginRequired += DeviceManagerInstance_evLoginRequired;
            deviceManagerInstance.evProfileClicked += DeviceManagerInstance_evProfileClicked;
            deviceManagerInstance.evUserSignIn += Login_evUserSignIn;

            login = new UcUserLogin();
            login.evUserSignIn += Login_evUserSignIn;


            // Only the device manager is shown at first. The login control is kept ready and
            // swapped in by the login-required and profile-clicked handlers.
            gridMain.Children.Add(deviceManagerInstance);

            LoggerHandler.getInstance().Logger.add(new LogItem(">Initialize components : Leaving initializeComponent()", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
        }


        private void initializeWorkers()
        { 
            LoggerHandler.getInstance().Logger.add(new LogItem(">Initialize workers to load user configuration and GUI : Enter initializeWorkers()", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
            workerLoading.DoWork += WorkerLoading_DoWork; ;
            workerLoading.ProgressChanged += WorkerLoading_ProgressChanged;
            workerLoading.RunWorkerCompleted += WorkerLoading_RunWorkerCompleted;
            // Must be set before RunWorkerAsync, because BackgroundWorker.ReportProgress throws
            // InvalidOperationException when progress reporting is off.
            workerLoading.WorkerReportsProgress = true;
            // Returns at once. DoWork runs on a thread-pool thread, and ProgressChanged and
            // RunWorkerCompleted are raised through the synchronization context captured by this
            // call.
            workerLoading.RunWorkerAsync();
            LoggerHandler.getInstance().Logger.add(new LogItem(">End of workers initialization : Leaving initializeWorkers()", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
        }



        /// <summary>
        /// Called from the loading worker's completion handler, after the initialization steps have
        /// loaded configuration. It sizes the window from the user settings and loads the device
        /// manager for the current user. One try covers every step, so the first exception skips
        /// the rest. For example, a failed width read leaves the height unset and the role
        /// unloaded. The exception is logged at debug level only.
        /// </summary>
        private void initialState()
        {
            LoggerHandler.getInstance().Logger.add(new LogItem(">Loading initial state : Enter initialState()", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));

            try
            {
                this.Width = DmConfiguration.getInstance().CfgUser.CurrentSettings.getStartuptResolutionWidth();
                this.Height = DmConfiguration.getInstance().CfgUser.CurrentSettings.getStartuptResolutionHeight();

                // The promotion is written into the stored current user before loadFromUserRole
                // reads it, so the device manager is loaded with the Administrator role.
                if (m_bIsAdmin == true)
                {
                    DmConfiguration.getInstance().CfgUser.CurrentUser.ERole = EnuUserType.Administrator;
                }

                deviceManagerInstance.loadFromUserRole(DmConfiguration.getInstance().CfgUser.CurrentUser);
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("initialState Exception : " + ex.Message, EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
            }

            LoggerHandler.getInstance().Logger.add(new LogItem(">Loading initial state : Leaving initialState()", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
        }

        /// <summary>
        /// Logs a separator line, the process's friendly name, the executing assembly's file
        /// version and the library version. Any failure while building these lines is logged as an
        /// error and does not stop construction.
        /// </summary>
        private void logStartHeader()
        {
            try
            {
                String strApplication = AppDomain.CurrentDomain.FriendlyName;
                String strApplicationStarting = string.Format("Starting a new instance of : {0}", strApplication);
                bool bFileSystemState = DmConfiguration.getInstance().IsFileSystemInitialized;
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                string versionDm = string.Format("{0} version : {1}", strApplication, fileVersionInfo.FileVersion);
                string versionCSharp = string.Format("Csharp library version : {0}", SyvoMex.Version.getVersion());

                LoggerHandler.getInstance().Logger.add(new LogItem("------------------------------------------------", EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
                LoggerHandler.getInstance().Logger.add(new LogItem(strApplicationStarting, EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
                LoggerHandler.getInstance().Logger.add(new LogItem(versionDm, EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));
                LoggerHandler.getInstance().Logger.add(new LogItem(versionCSharp, EnuLogLevel.EnuDEBUG, EnuLogOrigin.APPLICATION));

            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Cannot build header in log file : {0}", ex.Message), EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
            }
        }

        #region Initialization

            #region Closing Process

            /// <summary>
            /// Disables the window, shows a new splash in closing mode and starts the release
            /// worker. The splash's loading-completed event is bound to
            /// M_splascreen_evClosingCompleted rather than to the opening handler. With white-mark
            /// enabled, only the title is customised here, not the title image.
            /// </summary>
            private void startReleaseSoftware()
            {
                // Whitemark
                bool bWhitmarkEnable = DmConfiguration.getInstance().CfgWhiteMark.BIsEnable;

                this.IsEnabled = false;
                m_splascreen = new Splashscreen();
                if (bWhitmarkEnable == true)
                {
                    m_splascreen.setTitle(DmConfiguration.getInstance().CfgWhiteMark.SoftwareTitle);
                }
                m_splascreen.evLoadingCompleted -= M_splascreen_evLoadingCompleted;
                m_splascreen.evLoadingCompleted += M_splascreen_evClosingCompleted;
                m_splascreen.setSubtitle(Properties.Resources.MainWindow_ThanksForPlaying);
                // Progress starts at 0 with the closing message. The release worker then moves it
                // in equal shares.
                m_splascreen.updateProgression(0, Properties.Resources.MainWindow_ClosingApp);
                m_splascreen.Show();
                m_splascreen.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                m_splascreen.Topmost = true;
                // Progress reporting is enabled before RunWorkerAsync, for the same reason as the
                // loading worker.
                workerClosing.WorkerReportsProgress = true;
                workerClosing.DoWork += workerClosing_DoWork; ;
                workerClosing.ProgressChanged += workerClosing_ProgressChanged;
                workerClosing.RunWorkerCompleted += workerClosing_RunWorkerCompleted;
                workerClosing.RunWorkerAsync();
            }

            /// <summary>
            /// When a database record is needed and the dialog is dismissed, the close is
            /// cancelled.
            /// </summary>
            private void Window_Closing(object sender, CancelEventArgs e)
            {
                // ProductionRecordDatabase is handed to the reason dialog as its callback.
                // ShowDialog returns a nullable bool, so only true lets the close proceed; false
                // or null cancels it.
                if (ProductionController.getInstance().getDbRecordNeeded())
                {
                    if (DialogFactory.getInstance().getDataBaseRecordReason(
                                                                new NotifyObjectUpdatedEventHandler(ProductionRecordDatabase), null).ShowDialog() == true)
                    {
                        // e.Cancel is left false here, so the close goes on while the release
                        // worker runs behind the splash.
                        startReleaseSoftware();
                        return;
                    }
                    e.Cancel = true;
                }
                else
                {
                    startReleaseSoftware();
                }
            }

            #endregion

            #region Opening Process
            /// <summary>
            /// Creates the opening splash and disables the window until loading ends. The progress
            /// handlers call m_splascreen, so it must exist before the loading worker reports. With
            /// white-mark enabled, the splash title and image and the window title come from that
            /// configuration. The icon is replaced only when its file exists, and a failure to load
            /// it is swallowed, so the default icon stays.
            /// </summary>
            private void Window_Initialized(object sender, EventArgs e)
            {
            // Whitemark
                bool bWhitmarkEnable = DmConfiguration.getInstance().CfgWhiteMark.BIsEnable;

                this.IsEnabled = false;
                m_splascreen = new Splashscreen();

                if (bWhitmarkEnable == true)
                {
                    m_splascreen.setTitle(DmConfiguration.getInstance().CfgWhiteMark.SoftwareTitle);
                    m_splascreen.updateTitleImage(DmConfiguration.getInstance().CfgWhiteMark.TitleImagePath);
                    this.Title = DmConfiguration.getInstance().CfgWhiteMark.SoftwareTitle;
                    if ( System.IO.File.Exists(DmConfiguration.getInstance().CfgWhiteMark.SoftwareIcon) )
                    {
                        try
                        {
                            this.Icon = new BitmapImage(new Uri(DmConfiguration.getInstance().CfgWhiteMark.SoftwareIcon));
                        }
                        catch { }
                    }
                }

                m_splascreen.evLoadingCompleted += M_splascreen_evLoadingCompleted;
                m_splascreen.Show();
                m_splascreen.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                m_splascreen.Topmost = true;

            }

            private void Window_Loaded(object sender, RoutedEventArgs e)
            {
                m_bWindowIsLoaded = true;
                checkWindowsHideAndClose();
            }

            private void M_splascreen_evLoadingCompleted()
            {
                m_bSplashscrennLoadingCompleted = true;
                checkWindowsHideAndClose();
            }

            /// <summary>
            /// This stops every process named "LanlaDor", including other running instances, and
            /// not just this one.
            /// </summary>
            private void M_splascreen_evClosingCompleted()
            {
                Process[] processTodKill = Process.GetProcessesByName("LanlaDor");
                foreach (Process item in processTodKill)
                {
                    item.Kill();
                }
            }




            /// <summary>
            /// Does nothing until both flags are true, so the later of the two events is the one
            /// that enables the window and closes the splash.
            /// </summary>
            public void checkWindowsHideAndClose()
            {
                if (m_bWindowIsLoaded == true && m_bSplashscrennLoadingCompleted == true)
                {
                    this.IsEnabled = true;
                    m_splascreen.Close();
                }
            }

            #endregion
        #endregion


        #region Worker


        // On this method we start to initialize all configuration
        private void WorkerLoading_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the background thread. List order is load order: the user is loaded first,
            // the services follow, and InitDone comes last.
            m_initProcess = new List<object>();
            m_initProcess.Add(new InitLoadUser());
            m_initProcess.Add(new InitDeviceManagerService());
            m_initProcess.Add(new InitBluetoothService());
            m_initProcess.Add(new InitMqttService());
            m_initProcess.Add(new InitWirepasService());
            m_initProcess.Add(new InitLoraService());
            m_initProcess.Add(new InitMicroService());
            m_initProcess.Add(new InitDone());

            // Ask all classes by instanciate the configuration and loading
            double dSegment = 100d / m_initProcess.Count;
            double dCurrent = dSegment;
            // Each step has its own try: a failing step is logged and the steps after it still
            // run. The worker then completes and the window is enabled.
            try
            {
                // The outer catch only sees failures outside a step's process call, such as in
                // logging or ReportProgress. Such a failure ends the loop early.
                foreach (object item in m_initProcess)
                {
                    if (item is IInitProcess)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem("loading configuration : " + (item as IInitProcess).getTranslatedComment(), EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
                        // Progress is reported before the step runs, and the step itself is passed
                        // as UserState so the splash can show its translated comment. The
                        // percentage is the share reached once this step finishes.
                        workerLoading.ReportProgress((int)dCurrent, item);
                        try
                        {
                            (item as IInitProcess).process(null);
                        }
                        catch (Exception exc)
                        {
                            LoggerHandler.getInstance().Logger.add(new LogItem("Exception occurs while loading configuration : " + exc.Message, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
                        }
                        // Advances even when the step threw, so later steps keep their expected
                        // percentages.
                        dCurrent += dSegment;
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem("Exception occurs while loading configuration : " + exc.Message, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
            }
        }

        // Gestion des messages de progression du chargement de l'applcation
        private void WorkerLoading_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. A UserState that is not an initialization step shows an empty
            // message.
            if (e.UserState is IInitProcess)
            {
                IInitProcess process = e.UserState as IInitProcess;
                m_splascreen.updateProgression(e.ProgressPercentage, process.getTranslatedComment());
            }
            else
            {
                m_splascreen.updateProgression(e.ProgressPercentage, "");
            }
        }

        /// <summary>
        /// Runs even when a loading step threw, because DoWork catches and only logs the exception
        /// of each step.
        /// </summary>
        private void WorkerLoading_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // initialState runs first so the size and role are applied before the splash reports
            // ready and the window is enabled.
            initialState();
            m_splascreen.updateProgression(100, Properties.Resources.Splashscreen_UserParametersReady);
            this.IsEnabled = true;
            m_splascreen.CloseSplashscreen();

            // Check if we have to prompt the news page
            if (DmConfiguration.getInstance().CfgUser.BShowUpdateWindowsAtStartup == true)
            {
                DialogFactory.getInstance().getUpdateNewsWindow().ShowDialog();
            }

            // if update needed, we have to updata tht application with nex version !
            if (DmConfiguration.getInstance().BNeedToUpdate == true)
            {
                deviceManagerInstance.forceUpdateSoftwareMessage();
            }
        }

        /// <summary>
        /// Release steps run in this order: Bluetooth, Wirepas, MQTT, then the device manager
        /// service. With four steps dSegment is 25, giving 25, 50, 75 and 100. Unlike loading,
        /// dCurrent advances only after process returns. A step that throws is logged, and the next
        /// step reports the same percentage again.
        /// </summary>
        private void workerClosing_DoWork(object sender, DoWorkEventArgs e)
        {
            List<Object> processToClose = new List<Object>();
            processToClose.Add(new ReleaseBluetoothService());
            processToClose.Add(new ReleaseWirepasService());
            processToClose.Add(new ReleaseMqtt());

            processToClose.Add(new ReleaseDeviceManagerService());


            double dSegment = 100d / processToClose.Count;
            double dCurrent = dSegment;
            foreach (Object item in processToClose)
            {
                if (item is IReleaseProcess)
                {
                    try
                    {
                        // Passes the translated comment string, not the step, which is what
                        // workerClosing_ProgressChanged expects.
                        workerClosing.ReportProgress((int)dCurrent, (item as IReleaseProcess).getTranslatedComment());
                        (item as IReleaseProcess).process(null);
                        dCurrent += dSegment;
                    }
                    catch (Exception exc)
                    {
                        LoggerHandler.getInstance().Logger.add(new LogItem("Exception occurs while closing configuration : " + exc.Message, EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
                    }
                }
            }
        }

        private void workerClosing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is cast to string; any other object gives a null message.
            m_splascreen.updateProgression(e.ProgressPercentage, e.UserState as String);
        }

        private void workerClosing_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This splash has M_splascreen_evClosingCompleted attached to its loading-completed
            // event, not the opening handler.
            m_splascreen.updateProgression(100, Properties.Resources.Splashscreen_EndClosing);
            this.IsEnabled = true;
            m_splascreen.CloseSplashscreen();
        }


        #endregion




        /// <summary>
        /// Both handlers replace the grid content with the one login control instance. The device
        /// manager keeps its state and is re-added on sign-in.
        /// </summary>
        private void DeviceManagerInstance_evLoginRequired(object sender, string currentUser)
        {
            gridMain.Children.Clear();
            gridMain.Children.Add(login);
        }

        private void DeviceManagerInstance_evProfileClicked(object sender)
        {
            gridMain.Children.Clear();
            gridMain.Children.Add(login);
        }

        /// <summary>
        /// Copies the signed-in user's names, login, password and role into a new ExtendedUser and
        /// stores it as the configuration's current user, then reloads the user configuration. An
        /// Administrator role from the sign-in is written again after reloadUser, so that role is
        /// what the current user holds afterwards. The device manager is then loaded for the
        /// signed-in user, returned to the grid and updated. Finally the login control takes the
        /// user's theme.
        /// </summary>
        private void Login_evUserSignIn(object sender, UserBase user)
        {
            ExtendedUser userTmp = new ExtendedUser();

            userTmp.StrFirstName = user.StrFirstName;
            userTmp.StrLastName = user.StrLastName;
            userTmp.StrLogin = user.StrLogin;
            userTmp.StrUserPassword = user.StrUserPassword;
            userTmp.ERole = user.ERole;
            DmConfiguration.getInstance().CfgUser.CurrentUser = userTmp;

            // Update the user file to the same role
            DmConfiguration.getInstance().CfgUser.reloadUser();

            if (user.ERole.Equals(EnuUserType.Administrator) == true)
            {
                DmConfiguration.getInstance().CfgUser.CurrentUser.ERole = user.ERole;
            }
            // Loads from the sign-in argument, not from the stored current user.
            deviceManagerInstance.loadFromUserRole(user);
            gridMain.Children.Clear();
            gridMain.Children.Add(deviceManagerInstance);

            deviceManagerInstance.update();

            login.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Callback of the database-record reason dialog. It forwards to the mass production view
        /// of the device manager found in gridMain. When none is found, the view is created first
        /// and then looked up again.
        /// </summary>
        private void ProductionRecordDatabase(Object sender, Object target)
        {
            UcMassProduction productionFo = getMassProduction();
            if (productionFo != null)
            {
                productionFo.ProductionRecordDatabase(sender, target);
            }
            else
            {
                createMassProduction();
                productionFo = getMassProduction();
                productionFo.ProductionRecordDatabase(sender, target);
            }
        }

        /// <summary>
        /// Scans gridMain's visual children for the first UcDeviceManagerMain and asks it for its
        /// mass production view. Returns null when no device manager is in the grid, for example
        /// while the login control is shown.
        /// </summary>
        private UcMassProduction getMassProduction()
        {
            UcDeviceManagerMain DmInstance = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(gridMain); ++i)
            {
                if (VisualTreeHelper.GetChild(gridMain, i) is UcDeviceManagerMain)
                {
                    DmInstance = VisualTreeHelper.GetChild(gridMain, i) as UcDeviceManagerMain;
                    break;
                }
            }

            if (DmInstance != null)
            {
                return DmInstance.getMassProduction();
            }

            return null;
        }

        /// <summary>
        /// Uses the same scan as getMassProduction. When no device manager is in the grid, a new
        /// one is constructed and added next to whatever is already there. The found or new
        /// instance is then asked to create its mass production view.
        /// </summary>
        private void createMassProduction()
        {
            UcDeviceManagerMain DmInstance = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(gridMain); ++i)
            {
                if (VisualTreeHelper.GetChild(gridMain, i) is UcDeviceManagerMain)
                {
                    DmInstance = VisualTreeHelper.GetChild(gridMain, i) as UcDeviceManagerMain;
                    break;
                }
            }

            if (DmInstance == null)
            {
                DmInstance = new UcDeviceManagerMain(this);
                gridMain.Children.Add(DmInstance);
            }

            DmInstance.createMassProduction();
        }
    }
}
