using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using BraviRen.Components.Basics;
using BraviRen.Tools;

using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Icons;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Dialog
{
    /// <summary>
    /// Boite de dialogue Ok / Annuler.
    /// </summary>
    public partial class DialogOkCancel : Window, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Classe transmise au contenu du dialogue lors de la fermeture
        /// </summary>
        public class DialogClosingObject
        {
            /// <summary>
            /// This is nullable to match Window.DialogResult, but OnClose always fills it with true
            /// or false.
            /// </summary>
            public bool? DialogResult { get; set; }
        }

        /// <summary>
        /// Evenement de fermeture.
        /// </summary>
        public event DialogClosingEventHandler? evClosing = null;

        /// <summary>
        /// Gestion automatique des fenetres
        /// </summary>
        const int I_WAITING_TIMING_AUTO_TEST_MS = 100; // Temps d'attente avant la fermeture automatique

        /// <summary>
        /// Gestion automatique des fenetres.
        /// </summary>
        private BackgroundWorker automaticWorker = new BackgroundWorker();

        /// <summary>
        /// Gestion automatique des fenetres.
        /// </summary>
        private int m_iWaitTiming = I_WAITING_TIMING_AUTO_TEST_MS;

        /// <summary>
        /// propriété d'attente dans le test automatique.
        /// </summary>
        public int IWaitTiming { get => m_iWaitTiming; set => m_iWaitTiming = value; }

        /// <summary>
        /// Gestion automatique des fenetres.
        /// </summary>
        private bool m_bUseAutomaticStateMachineTester = false;

        /// <summary>
        /// contructeur.
        /// </summary>
        public DialogOkCancel(Window parent = null!)
        {
            // The controls must exist before events are wired and texts are set. The owner, which
            // may be null, is assigned last and is used by CenterOwner placement.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();

            Owner = parent;
        }
        #region Initialisation
        /// <summary>
        /// initialisation des composants internes ou logiques.
        /// </summary>
        public void initializeInternalComponents()
        {
            // Liaison event
            btnActionCancel.evClick += BtnActionCancel_evClick;
            btnActionOk.evClick += BtnActionOk_evClick;
            // The dialog is kept above other windows, not only above its owner.
            Topmost = true;
            Closing += DialogOkCancel_Closing;

            // Add WhiteMark
            if (DmConfiguration.getInstance().CfgWhiteMark.BIsEnable && System.IO.File.Exists(DmConfiguration.getInstance().CfgWhiteMark.SoftwareIcon))
            {
                // If the icon file exists but cannot be decoded, the exception is swallowed and
                // the default window icon is kept.
                try
                {
                    Icon = new BitmapImage(new Uri(DmConfiguration.getInstance().CfgWhiteMark.SoftwareIcon));
                }
                catch {}
            }
        }


        /// <summary>
        /// initialisation des composants graphiques.
        /// </summary>
        public void localizeComponents()
        {
            btnActionCancel.setButtonText(LanlaDor.Properties.Resources.DialogOkCancel_btnCancel);
            btnActionOk.setButtonText(LanlaDor.Properties.Resources.DialogOkCancel_btnOk);
        }
        #endregion

        /// <summary>
        /// Mise à jour du thème utilisateur.
        /// </summary>
        /// <param name="theme">Le theme a utiliser.</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Mise à jour du thème utilisateur.
        /// </summary>
        /// <param name="uitheme">Le theme a utiliser.</param>
        public void updateUserTheme(UITheme uitheme)
        {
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
        /// <summary>
        /// Automatic testing state machine.
        /// </summary>
        private void AutomaticWorker_DoWork(object? sender, DoWorkEventArgs? e)
        {
            // This runs on a worker thread and only waits, because it must not touch any control
            // from there.
            System.Threading.Thread.Sleep(m_iWaitTiming);
        }

        /// <summary>
        /// Automatic testing state machine.
        /// </summary>
        private void AutomaticWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs? e)
        {
            // This runs back on the UI thread when the worker was started from it. It sets
            // DialogResult, which closes the modal window if it is still shown, and notifies the
            // content with success.
            if (IsVisible)
            {
                DialogResult = true;
            }
            OnClose();
        }
        #endregion

        // ================= Evenement =================

        /// <summary>
        /// Liaison du boutton Ok.
        /// </summary>
        private void BtnActionOk_evClick(object sender)
        {
            try
            {
                // Without IDialogInterface content, or when getValues returns null, OK does
                // nothing and the dialog stays open.
                if ((gridDisplayComponent.Children.Count > 0) &&
                    (gridDisplayComponent.Children[0] is IDialogInterface))
                {
                    var result = (gridDisplayComponent.Children[0] as IDialogInterface).getValues();
                    if (null != result)
                    {
                        (gridDisplayComponent.Children[0] as IDialogInterface).onNotifyUpdate(result);
                        // Setting DialogResult on a window shown with ShowDialog also closes it,
                        // which raises Closing.
                        DialogResult = true;
                        OnClose();
                    }
                }
            }
            catch (Exception e)
            {
                // When reading or notifying fails, the dialog reports false and notifies the
                // content as unsuccessful.
                string strErrorMessage = e.Message;
                DialogResult = false;
                OnClose(false);
            }
        }

        /// <summary>
        /// Liaison du boutton annuler.
        /// </summary>
        private void BtnActionCancel_evClick(object sender)
        {
            // Setting DialogResult closes the modal window, so the Closing handler calls
            // OnClose(false) as well, and the content receives a false result from both paths.
            DialogResult = false;

            OnClose(false);
        }

        /// <summary>
        /// evenement de fermeture du dialogue ( facultatif ).
        /// </summary>
        private void DialogOkCancel_Closing(object? sender, CancelEventArgs? e)
        {
            // Every close, whatever triggered it, ends here and sends a false result to the
            // content.
            OnClose(false);
        }

        /// <summary>
        /// evenement déclencheur d'un message de fermeture
        /// </summary>
        protected void OnClose(bool success = true)
        {
            // The content learns the outcome only through setValues, which receives a
            // DialogClosingObject.
            setValue(new DialogClosingObject { DialogResult = success });
        }

        #region API


        /// <summary>
        /// Permet de désactiver / activer les boutons de la boite de dialogue
        /// </summary>
        /// <param name="bDisableOk">si cette valeur est vraie, le bouton ok sera activé</param>
        /// <param name="bDisableCancel">si cette valeur est vraie, le bouton cancel sera activé</param>
        public void disableButtons(bool bDisableOk, bool bDisableCancel)
        {
            // Despite the parameter names, true enables the button and false disables it.
            btnActionCancel.IsEnabled = bDisableCancel;
            btnActionOk.IsEnabled = bDisableOk;
        }

        /// <summary>
        /// Remonte des valeurs à la boite du dialogue.
        /// </summary>
        /// <param name="o">les données remontées à la boite</param>
        public void setValue(object o)
        {
            try
            {
                // This does nothing when no IDialogInterface content is hosted.
                if ((gridDisplayComponent.Children.Count > 0) &&
                    (gridDisplayComponent.Children[0] is IDialogInterface))
                {
                    (gridDisplayComponent.Children[0] as IDialogInterface).setValues(o);
                }
            }
            catch (Exception e)
            {
                string strErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Active le testing automatique de la state machine.
        /// </summary>
        public void setAutomaticTester(bool bStateAutomaticTester)
        {
            m_bUseAutomaticStateMachineTester = bStateAutomaticTester;
        }

        /// <summary>
        /// Montre le dialogue. ( patch appelant ShowDialog ou ShowDialogAuto )
        /// </summary>
        public bool? ShowDialogAutomode()
        {
            if (m_bUseAutomaticStateMachineTester)
            {
                // Each call attaches another pair of handlers to the same worker.
                automaticWorker.DoWork += AutomaticWorker_DoWork;
                automaticWorker.RunWorkerCompleted += AutomaticWorker_RunWorkerCompleted;
                automaticWorker.RunWorkerAsync();
            }
            // The worker is started before ShowDialog blocks, so the wait of IWaitTiming ms (100
            // by default) counts from just before the window opens.
            return ShowDialog();
        }

        /// <summary>
        /// Ajoute un titre.
        /// </summary>
        /// <param name="strTitle">le titre du dialogue</param>
        public void setTitle(string strTitle)
        {
            tbTitle.Text = strTitle;
            Title = strTitle;
        }

        /// <summary>
        /// assigne un pictogramme
        /// </summary>
        /// <param name="picto">picto à afficher</param>
        public void setPictogram(EnuAvailablePictogram picto)
        {
            lblPicto.Content = picto.StrValue;
        }

        /// <summary>
        /// Définie le texte du bouton ok
        /// </summary>
        /// <param name="strButtonText">le texte du bouton</param>
        public void setOkButtonText(string strButtonText)
        {
            btnActionOk.setButtonText(strButtonText);
        }

        /// <summary>
        /// Définie le texte du bouton cancel
        /// </summary>
        /// <param name="strButtonText">le texte du bouton</param>
        public void setCancelButtonText(string strButtonText)
        {
            btnActionCancel.setButtonText(strButtonText);
        }

        /// <summary>
        /// Définie la visibilité du bouton ok
        /// </summary>
        /// <param name="v">la visibilité du bouton</param>
        public void setOkButtonVisible(Visibility v)
        {
            btnActionOk.Visibility = v;
        }

        /// <summary>
        /// Définie la visibilité du bouton cancel
        /// </summary>
        /// <param name="v">la visibilité du bouton</param>
        public void setCancelButtonVisible(Visibility v)
        {
            btnActionCancel.Visibility = v;
        }

        /// <summary>
        /// Ajout d'un UserControl.
        /// </summary>
        /// <param name="control">composant à ajouter</param>
        public void addUserControl(UserControl control)
        {
            // Only one hosted control is kept, because OK and setValue always address the child at
            // index 0.
            gridDisplayComponent.Children.Clear();
            gridDisplayComponent.Children.Add(control);
            control.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            control.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        }

        /// <summary>
        /// suppression de tout les derniers UserControl ajoutés par <see cref="addUserControl"/>
        /// </summary>
        public void clearUserControl()
        {
            gridDisplayComponent.Children.Clear();
        }
        #endregion
    }
}
