/*
 * Drives a navigation tile that shows a name, a pictogram glyph, a logo picture and a row of
 * quick-action buttons, all recoloured from a UI theme. setTileName picks a logo by testing, in a
 * fixed order, whether the lowercased name contains a technology keyword, and updatePicture turns
 * the chosen GDI+ bitmap resource into a WPF BitmapImage through PNG bytes. loadDefaultImage
 * stores a fallback bitmap and shows it only while no keyword logo has been chosen.
 * updateUserTheme keeps a copy of the theme, which the mouse-enter handler reads later for the
 * hover colour.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LanlaDor.Properties;
using LanlaDor.Configuration;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Component.Navigation
{
    /// <summary>
    /// Logique d'interaction pour UcWidgetHardware.xaml
    /// </summary>
    public partial class UcWidgetHardware : UserControl, IUserTheme
    {
        /// <summary>
        /// Jalnotor is the first member, so it is the value m_eCurrentPicture holds before any
        /// picture update, and updatePicture maps no logo to it.
        /// </summary>
        public enum WidgeAvailabletPicture
        {
            Jalnotor,
            Wirepas,
            Lora,
            Mqtt,
            Nfc,
            Bluetooth,
            Tools
        }

        /// <summary>
        /// Returns the last name given to setTileName, even after setAlias has changed the label,
        /// and stays empty until setTileName runs.
        /// </summary>
        public string StrBaseJalnotorNaming
        {
            get { return m_strBaseJalnotorNaming; }
        }
        private string m_strBaseJalnotorNaming = string.Empty;
        private UITheme m_currentTheme = new UITheme();

        /// <summary>
        /// Compared with the decoded default image's Width and Height in loadDefaultImage, and at
        /// or above it the image ellipse gets a wider margin.
        /// </summary>
        public static int DEFAULT_COMPONENT_SIZE     = 220;

        /// <summary>
        /// Keeps the last non-null default bitmap whether or not it is currently displayed.
        /// </summary>
        private System.Drawing.Bitmap                 m_bmpDefaultImage;
        private WidgeAvailabletPicture                m_eCurrentPicture;

        public UcWidgetHardware()
        {
            InitializeComponent();
        }

        public void setTileName(string _strName)
        {
            lblTileName.Content      = _strName;
            m_strBaseJalnotorNaming       = _strName;

            // The first keyword found wins, so a name such as "Lora over Mqtt" lowercases to "lora
            // over mqtt", misses "wirepas", matches "lora" and gets the Lora logo. A name with no
            // keyword leaves both the picture and m_eCurrentPicture unchanged, and a null name
            // throws at ToLower after the label has already been set.
            if (_strName.ToLower().Contains(WidgeAvailabletPicture.Wirepas.ToString().ToLower()))
            {
                updatePicture(WidgeAvailabletPicture.Wirepas);
                return;
            }

            if (_strName.ToLower().Contains(WidgeAvailabletPicture.Lora.ToString().ToLower()))
            {
                updatePicture(WidgeAvailabletPicture.Lora);
                return;
            }

            if (_strName.ToLower().Contains(WidgeAvailabletPicture.Mqtt.ToString().ToLower()))
            {
                updatePicture(WidgeAvailabletPicture.Mqtt);
                return;
            }

            if (_strName.ToLower().Contains(WidgeAvailabletPicture.Nfc.ToString().ToLower()))
            {
                updatePicture(WidgeAvailabletPicture.Nfc);
                return;
            }

            if (_strName.ToLower().Contains(WidgeAvailabletPicture.Bluetooth.ToString().ToLower()))
            {
                updatePicture(WidgeAvailabletPicture.Bluetooth);
                return;
            }

            if (_strName.ToLower().Contains(WidgeAvailabletPicture.Tools.ToString().ToLower()))
            {
                updatePicture(WidgeAvailabletPicture.Tools);
                return;
            }
        }

        /// <summary>
        /// Changes only the label text, not the stored base name or the picture.
        /// </summary>
        public void setAlias(string _strAlias)
        {
            lblTileName.Content = _strAlias;
        }

        public void setPictogram(SyvoMex.Icons.SegeoPictogram _picto)
        {
            // Puts the pictogram's StrValue text into the label.
            lblPicrogram.Content = _picto.StrValue;
        }

        public void updatePicture(WidgeAvailabletPicture e)
        {
            System.Drawing.Bitmap image = null;
            // Recorded before the image lookup, so Jalnotor is stored even though it has no logo
            // here and the picture on screen stays as it was.
            m_eCurrentPicture = e;

            if (e.Equals(WidgeAvailabletPicture.Wirepas))
                image = global::LanlaDor.Properties.Resources.LogoWirepas;
            else if (e.Equals(WidgeAvailabletPicture.Lora))
                image = global::LanlaDor.Properties.Resources.LogoLora;
            else if (e.Equals(WidgeAvailabletPicture.Bluetooth))
                image = global::LanlaDor.Properties.Resources.LogoBluetooth;
            else if (e.Equals(WidgeAvailabletPicture.Mqtt))
                image = global::LanlaDor.Properties.Resources.LogoMqtt;
            else if (e.Equals(WidgeAvailabletPicture.Nfc))
                image = global::LanlaDor.Properties.Resources.LogoNfc;
            else if (e.Equals(WidgeAvailabletPicture.Tools))
                image = global::LanlaDor.Properties.Resources.LogoTools;

            // Jalnotor leaves image null, so the image source already shown is kept.
            if (image != null)
            {
                try
                {
                    // The bitmap is saved as PNG, and its bytes are copied into a new stream that
                    // becomes the BitmapImage source, which is decoded between BeginInit and
                    // EndInit.
                    MemoryStream ms = new MemoryStream();
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                    // Header image
                    BitmapImage image_header = new BitmapImage();
                    image_header.BeginInit();
                    image_header.StreamSource = new MemoryStream(ms.ToArray());
                    image_header.EndInit();
                    imgUser.ImageSource = image_header;
                }
                catch(Exception ex) { LoggerHandler.getInstance().Logger.add(new LogItem(ex)); }
            }
        }

        public bool loadDefaultImage(string filepath)
        {
            // A missing file returns false without logging, while a file that exists but fails to
            // load as a Bitmap is logged and also returns false.
            if (!System.IO.File.Exists(filepath))
                return false;
            try
            {
                return loadDefaultImage(new Bitmap(filepath));
            }
            catch(Exception ex) { LoggerHandler.getInstance().Logger.add(new LogItem(ex)); return false; }
        }

        /// <summary>
        /// Returns true for any non-null bitmap even when showing it fails and is only logged; only
        /// null returns false.
        /// </summary>
        public bool loadDefaultImage(Bitmap image)
        {
            if (image != null)
            {
                m_bmpDefaultImage = image;

                // The default picture is shown only while the kind is Jalnotor, which is the enum
                // default, so a tile whose name matched a technology keeps its logo but still
                // stores the default image.
                if (m_bmpDefaultImage != null && m_eCurrentPicture.Equals(WidgeAvailabletPicture.Jalnotor))
                {
                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        m_bmpDefaultImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                        // Header image
                        BitmapImage image_header = new BitmapImage();
                        image_header.BeginInit();
                        image_header.StreamSource = new MemoryStream(ms.ToArray());
                        image_header.EndInit();

                        // For example, a 300x100 image has a width of 300, which is at least 220,
                        // so the margin becomes (50,50,5,5), while a 200x200 image leaves the
                        // margin from the markup. Once widened, the margin is never set back here.
                        if (image_header.Width >= DEFAULT_COMPONENT_SIZE || image_header.Height >= DEFAULT_COMPONENT_SIZE)
                            ellipseImaged.Margin = new Thickness(50, 50, 5, 5);


                        imgUser.ImageSource = image_header;
                    }
                    catch(Exception ex) { LoggerHandler.getInstance().Logger.add(new LogItem(ex)); }
                }
                return true;
            }
            return false;
        }

        public void addCircularButtonFunciton(CircleButton _btnFunction)
        {
            stackQuickButtons.Children.Add(_btnFunction);
        }

        public void clearCircularButtonFunctions()
        {
            stackQuickButtons.Children.Clear();
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the theme's main part is used.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            lblPicrogram.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblTileName.Foreground  = ColorAdapter.getBrush(uitheme.text_main);
            

            // Only children that implement IUserTheme are recoloured, and buttons added after this
            // call keep their own colours until the next theme update.
            foreach (UIElement uie in stackQuickButtons.Children)
            {
                if (uie is IUserTheme)
                    (uie as IUserTheme).updateUserTheme(uitheme);
            }

            this.Mask.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            this.ellipseImaged.Stroke = ColorAdapter.getBrush(uitheme.text_main);
            
            // A copy is stored so the hover handler can use the hover colour later.
            m_currentTheme = new UITheme(uitheme);
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            // Before any updateUserTheme call, this colour comes from a default-constructed
            // UITheme.
            Mask.Background = ColorAdapter.getBrush(m_currentTheme.hover_effect);
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            Mask.Background = System.Windows.Media.Brushes.Transparent;
        }
    }
}
