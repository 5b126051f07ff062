using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Tools;

using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Dialog
{
    /// <summary>
    /// Ok / Cancel dialog hosting one control. A control that implements IDialogInterface gives
    /// the dialog its values on OK and learns the outcome through setValues.
    /// </summary>
    public partial class DialogOkCancel : Window, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Handed to the hosted control when the dialog closes.
        /// </summary>
        public class DialogClosingObject
        {
            /// <summary>
            /// Nullable to match Window.DialogResult, but OnClose always fills it with true or
            /// false.
            /// </summary>
            public bool? DialogResult { get; set; }
        }

        /// <summary>
        /// Raised when the dialog closes without being confirmed (Cancel button or window closed).
        /// </summary>
        public event NotifyDialogCancelledEvent evDialogCancelled;

        /// <summary>
        /// Wait before the automatic close when the automatic tester is on.
        /// </summary>
        const int I_WAITING_TIMING_AUTO_TEST_MS = 100;

        private BackgroundWorker automaticWorker = new BackgroundWorker();

        private int m_iWaitTiming = I_WAITING_TIMING_AUTO_TEST_MS;

        public int IWaitTiming { get => m_iWaitTiming; set => m_iWaitTiming = value; }

        private bool m_bUseAutomaticStateMachineTester = false;

        /// <summary>
        /// With a simple OK the OK button confirms and closes the dialog even when the hosted
        /// control gives no values (messages, confirmations).
        /// </summary>
        private bool m_bSimpleOk = false;

        /// <summary>
        /// Values the hosted control gave when OK was clicked.
        /// </summary>
        private object m_oValue = null;

        public DialogOkCancel(Window parent = null)
        {
            // The controls must exist before events are wired and texts are set. The owner, which
            // may be null, is assigned last and is used by CenterOwner placement.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();

            Owner = parent;
        }

        #region Initialisation
        public void initializeInternalComponents()
        {
            btnActionCancel.evClick += BtnActionCancel_evClick;
            btnActionOk.evClick += BtnActionOk_evClick;
            // The dialog is kept above other windows, not only above its owner.
            Topmost = true;
            Closing += DialogOkCancel_Closing;
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            btnActionCancel.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("DialogOkCancel_btnCancel"));
            btnActionOk.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("DialogOkCancel_btnOk"));
        }
        #endregion

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// A null theme keeps the current colours.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            if (uitheme == null)
            {
                return;
            }
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);

            elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lblPicto.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            rectSepTitle.Fill = ColorAdapter.getBrush(uitheme.text_main);

            rectSepButtons.Fill = ColorAdapter.getBrush(uitheme.text_main);

            btnActionOk.updateUserTheme(uitheme);
            btnActionCancel.updateUserTheme(uitheme);
        }

        #region Automatic called
        private void AutomaticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread and only waits: it must not touch any control from there.
            System.Threading.Thread.Sleep(m_iWaitTiming);
        }

        private void AutomaticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Back on the UI thread: closes the modal window if it is still shown and notifies
            // the content with success.
            if (IsVisible)
            {
                DialogResult = true;
            }
            OnClose();
        }
        #endregion

        private void BtnActionOk_evClick(object sender)
        {
            try
            {
                object result = null;
                if ((gridDisplayComponent.Children.Count > 0) &&
                    (gridDisplayComponent.Children[0] is IDialogInterface))
                {
                    result = (gridDisplayComponent.Children[0] as IDialogInterface).getValues();
                    if (null != result)
                    {
                        (gridDisplayComponent.Children[0] as IDialogInterface).onNotifyUpdate(result);
                    }
                }
                // Without values the dialog stays open, unless it is a simple OK.
                if ((null != result) || m_bSimpleOk)
                {
                    m_oValue = result;
                    // Setting DialogResult on a window shown with ShowDialog also closes it.
                    DialogResult = true;
                    OnClose();
                }
            }
            catch (Exception)
            {
                // The Closing handler tells the content and the listeners that it failed.
                DialogResult = false;
            }
        }

        private void BtnActionCancel_evClick(object sender)
        {
            // Setting DialogResult closes the modal window; the Closing handler tells the content
            // and the listeners.
            DialogResult = false;
        }

        private void DialogOkCancel_Closing(object sender, CancelEventArgs e)
        {
            if (DialogResult != true)
            {
                OnClose(false);
                evDialogCancelled?.Invoke(this);
            }
        }

        /// <summary>
        /// The content learns the outcome only through setValues, which receives a
        /// DialogClosingObject.
        /// </summary>
        protected void OnClose(bool success = true)
        {
            setValue(new DialogClosingObject { DialogResult = success });
        }

        #region API
        /// <summary>
        /// Despite the parameter names, true enables the button and false disables it.
        /// </summary>
        public void disableButtons(bool bDisableOk, bool bDisableCancel)
        {
            btnActionCancel.IsEnabled = bDisableCancel;
            btnActionOk.IsEnabled = bDisableOk;
        }

        /// <summary>
        /// Hands values to the hosted control; does nothing without IDialogInterface content.
        /// </summary>
        public void setValue(object o)
        {
            if ((gridDisplayComponent.Children.Count > 0) &&
                (gridDisplayComponent.Children[0] is IDialogInterface))
            {
                (gridDisplayComponent.Children[0] as IDialogInterface).setValues(o);
            }
        }

        /// <summary>
        /// Values the hosted control gave on OK, or its current values when OK was not clicked
        /// (null without IDialogInterface content).
        /// </summary>
        public object getValue()
        {
            if (m_oValue != null)
            {
                return m_oValue;
            }
            if ((gridDisplayComponent.Children.Count > 0) &&
                (gridDisplayComponent.Children[0] is IDialogInterface))
            {
                return (gridDisplayComponent.Children[0] as IDialogInterface).getValues();
            }
            return null;
        }

        public void setSimpleOk(bool bSimpleOk)
        {
            m_bSimpleOk = bSimpleOk;
        }

        public void setAutomaticTester(bool bStateAutomaticTester)
        {
            m_bUseAutomaticStateMachineTester = bStateAutomaticTester;
        }

        /// <summary>
        /// Shows the dialog; with the automatic tester on, the content is told of a success
        /// IWaitTiming ms after the window opens.
        /// </summary>
        public bool? ShowDialogAutomode()
        {
            if (m_bUseAutomaticStateMachineTester)
            {
                automaticWorker.DoWork += AutomaticWorker_DoWork;
                automaticWorker.RunWorkerCompleted += AutomaticWorker_RunWorkerCompleted;
                automaticWorker.RunWorkerAsync();
            }
            return ShowDialog();
        }

        public void setTitle(string strTitle)
        {
            tbTitle.Text = strTitle;
            Title = strTitle;
        }

        public void setPictogram(SegeoPictogram picto)
        {
            lblPicto.Content = picto.StrValue;
        }

        public void setOkButtonText(string strButtonText)
        {
            btnActionOk.setButtonText(strButtonText);
        }

        public void setCancelButtonText(string strButtonText)
        {
            btnActionCancel.setButtonText(strButtonText);
        }

        public void setOkButtonVisible(Visibility v)
        {
            btnActionOk.Visibility = v;
        }

        public void setCancelButtonVisible(Visibility v)
        {
            btnActionCancel.Visibility = v;
        }

        /// <summary>
        /// Only one hosted control is kept, because OK and setValue address the child at index 0.
        /// </summary>
        public void addUserControl(UserControl control)
        {
            gridDisplayComponent.Children.Clear();
            gridDisplayComponent.Children.Add(control);
            control.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            control.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        }

        public void clearUserControl()
        {
            gridDisplayComponent.Children.Clear();
        }
        #endregion
    }
}
