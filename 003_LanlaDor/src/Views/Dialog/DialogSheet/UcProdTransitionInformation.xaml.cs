/*
 * A WPF user control that shows a message and an image read from a file path, and recolours its
 * grid background and message text from a theme.
 */
namespace LanlaDor.Views.Dialog.DialogSheet;

using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BraviRen.Tools;
using SyvoMex.Log;
using SyvoMex.Model.Themes;

public partial class UcProdTransitionInformation : UserControl, SyvoMex.Interfaces.IUserTheme
{
   public UcProdTransitionInformation()
   {
      InitializeComponent();
   }

   public void setDisplayMessage(string message)
   {
      this.tbUserMessage.Text = message;
   }

   public void setDisplayImage(string fileImageDisplay)
   {
      try
      {
         // A missing file leaves the current image unchanged, and load errors are logged rather
         // than thrown.
         if (File.Exists(fileImageDisplay))
         {
            BitmapImage img = new();
            img.BeginInit();
            // OnLoad reads the whole file during EndInit so it is not held open, and
            // IgnoreImageCache forces a fresh read if the same path is rewritten.
            img.CacheOption = BitmapCacheOption.OnLoad;
            img.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            img.UriSource = new Uri(Path.GetFullPath(fileImageDisplay), UriKind.Absolute); 
            img.EndInit();

            this.imgDisplay.ImageSource = img;
         }
      }
      catch (Exception e)
      {
         LoggerHandler.getInstance().Logger.add(new LogItem(e.Message, EnuLogLevel.Error));
      }
   }

   public void updateUserTheme(UserTheme theme)
   {
      // Only the main section of the theme is applied.
      updateUserTheme(theme.main);
   }

   public void updateUserTheme(UITheme uitheme)
   {
      this.gridEntries.Background = ColorAdapter.getBrush(uitheme.background);
      this.tbUserMessage.Foreground = ColorAdapter.getBrush(uitheme.text_main);
   }
}
