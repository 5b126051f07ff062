/*
 * A themed flat button that recolors itself through mouse and click states, using the colors of a
 * UITheme it stores. At rest it shows a text_main fill with a border and text in the background
 * color. Pressing or clicking swaps the two colors, and hovering changes only the fill. A click
 * raises evClick and then runs a BackgroundWorker that sleeps on another thread. When the worker
 * completes on the UI thread, it puts back the resting colors, so the swapped look lasts about
 * TIMING_EFFECT milliseconds.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for FlatButton.xaml
    /// </summary>
    public partial class FlatButton : UserControl, IUserTheme
    {
        /// <summary>
        /// Milliseconds that the swapped click colors stay before the worker's completion handler
        /// restores them.
        /// </summary>
        private const int TIMING_EFFECT = 150;
        /// <summary>
        /// Identifier returned by getKey. setButtonText also overwrites it with the display text,
        /// so call setKey after setButtonText to keep a separate key.
        /// </summary>
        private string m_strKey = string.Empty;
        /// <summary>
        /// Every state handler reads its colors from this field; each updateUserTheme(UITheme) call
        /// replaces it.
        /// </summary>
        private UITheme m_uiInternalTheme = new UITheme();
        /// <summary>
        /// One worker, reused for every click, that gives the delayed color restore.
        /// </summary>
        private BackgroundWorker workerEffect = new BackgroundWorker();
        public event ClickHandler evClick;
        public FlatButton()
        {

            this.InitializeComponent();
            workerEffect.DoWork += WorkerEffect_DoWork;
            workerEffect.RunWorkerCompleted += WorkerEffect_RunWorkerCompleted;
            // This passes the main palette directly, while the UserTheme overload below would pick
            // the component palette instead.
            updateUserTheme(new UserTheme().main);
        }

        /// <summary>
        /// Uses the same assignments as the resting state in updateUserTheme and Btn_MouseUp,
        /// undoing the swap made in btn_Click.
        /// </summary>
        private void WorkerEffect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.btn.BorderBrush = ColorAdapter.getBrush(m_uiInternalTheme.background);
            this.btn.Background = ColorAdapter.getBrush(m_uiInternalTheme.text_main);
            this.btn.Foreground = ColorAdapter.getBrush(m_uiInternalTheme.background);
        }

        private void WorkerEffect_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only the worker thread sleeps, so the UI stays responsive while the swapped colors
            // show.
            System.Threading.Thread.Sleep(TIMING_EFFECT);
            
        }

        public void setButtonText(string _strDisplaytext)
        {
            this.btn.Content = _strDisplaytext;
            this.m_strKey = _strDisplaytext;
        }
        /// <summary>
        /// Set Key identifier for event handling / identification
        /// </summary>
        /// <param name="_strKey"></param>
        public void setKey(string _strKey)
        {
            this.m_strKey = _strKey;
        }
        public string getKey()
        {
            return this.m_strKey;
        }
        public void setDefault(bool def)
        {
            this.btn.IsDefault = def;
        }

        /// <summary>
        /// Colors are swapped before subscribers run, so the pressed look shows even if a handler
        /// takes time.
        /// </summary>
        private void btn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.btn.BorderBrush = ColorAdapter.getBrush(m_uiInternalTheme.text_main);
            this.btn.Background = ColorAdapter.getBrush(m_uiInternalTheme.background);
            this.btn.Foreground = ColorAdapter.getBrush(m_uiInternalTheme.text_main);


            this.evClick?.Invoke(this);

            // RunWorkerAsync throws on a busy worker. A click during the sleep starts no new run,
            // so the restore is timed from the first click.
            if (!workerEffect.IsBusy)
            {
                workerEffect.RunWorkerAsync();
            }
           
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Buttons take the component palette of a UserTheme, not its main palette.
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
           this.m_uiInternalTheme = new UITheme(uitheme);

            this.btn.BorderBrush = ColorAdapter.getBrush(uitheme.background);
            this.btn.Background = ColorAdapter.getBrush(uitheme.text_main);
            this.btn.Foreground = ColorAdapter.getBrush(uitheme.background);
        }

        private void Btn_MouseEnter(object sender, MouseEventArgs e)
        {
            // Leaving the button sets the text_main fill again, not whatever fill was there before
            // the hover.
            this.btn.Background = ColorAdapter.getBrush(this.m_uiInternalTheme.hover_effect);
        }

        private void Btn_MouseLeave(object sender, MouseEventArgs e)
        {
            this.btn.Background = ColorAdapter.getBrush(this.m_uiInternalTheme.text_main);
        }

        /// <summary>
        /// Shows the same swapped colors as btn_Click.
        /// </summary>
        private void Btn_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.btn.BorderBrush = ColorAdapter.getBrush(m_uiInternalTheme.text_main);
            this.btn.Background = ColorAdapter.getBrush(m_uiInternalTheme.background);
            this.btn.Foreground = ColorAdapter.getBrush(m_uiInternalTheme.text_main);
        }

        private void Btn_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.btn.BorderBrush = ColorAdapter.getBrush(m_uiInternalTheme.background);
            this.btn.Background = ColorAdapter.getBrush(m_uiInternalTheme.text_main);
            this.btn.Foreground = ColorAdapter.getBrush(m_uiInternalTheme.background);
        }
    }
}
