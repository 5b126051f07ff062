using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

using Color = SyvoMex.Model.UI.Color;

namespace SyvoMex.Extension
{
    /// <summary>
    /// Editor of the user theme: one line per colour of the main area, the components and the menu,
    /// each colour typed as #AARRGGBB (or #RRGGBB, or a colour name). Apply raises
    /// evNotifyUpdateUserTheme with the edited theme; a colour that cannot be read keeps its value.
    /// </summary>
    public class UserThemeDefinition : UserControl, IUserTheme
    {
        public event NotifyUpdateUserThemeEventHandler evNotifyUpdateUserTheme;

        private UserTheme m_theme = new UserTheme();
        private readonly StackPanel m_stackMain = new StackPanel();
        private readonly List<TextBlock> m_lTexts = new List<TextBlock>();
        private readonly Dictionary<string, TextBox> m_mapInputs = new Dictionary<string, TextBox>();
        private readonly Dictionary<string, Border> m_mapSwatches = new Dictionary<string, Border>();
        private readonly Button m_btnApply = new Button();

        /// <summary>
        /// The owner is not used, so an editor without one behaves the same.
        /// </summary>
        public UserThemeDefinition() : this(null)
        {
        }

        /// <summary>
        /// The editor opens no window of its own, so the owner is not needed
        /// </summary>
        public UserThemeDefinition(Window owner)
        {
            // The parts are added before the Apply button, so the button ends up below all the
            // colour lines.
            this.Content = m_stackMain;

            addPart("main");
            addPart("component");
            addPart("menu");

            m_btnApply.Content = "Apply";
            m_btnApply.Width = 100;
            m_btnApply.Margin = new Thickness(5);
            m_btnApply.HorizontalAlignment = HorizontalAlignment.Left;
            m_btnApply.Click += BtnApply_Click;
            m_stackMain.Children.Add(m_btnApply);

            // Shows the colours of a default UserTheme until a theme is given.
            updateDisplaytUserTheme(m_theme);
        }

        /// <summary>
        /// Shows the colours of the given theme
        /// </summary>
        public void updateDisplaytUserTheme(UserTheme theme)
        {
            // Edits work on a new UserTheme built from the given one, not on the caller's
            // instance.
            m_theme = new UserTheme(theme);
            foreach (KeyValuePair<string, TextBox> entry in m_mapInputs)
            {
                Color color = getColor(m_theme, entry.Key);
                // WPF's Color.ToString gives #AARRGGBB, e.g. opaque red shows as "#FFFF0000".
                entry.Value.Text = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B).ToString();
                m_mapSwatches[entry.Key].Background = color.getBrush();
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // This styles the editor itself and is separate from the edited theme held in m_theme.
            this.Background = uitheme.background.getBrush();
            foreach (TextBlock text in m_lTexts)
                text.Foreground = uitheme.text_main.getBrush();
            foreach (TextBox input in m_mapInputs.Values)
                input.Foreground = uitheme.text_input.getBrush();
        }

        /// <summary>
        /// One title and one line per colour of a part of the theme (a UITheme member of UserTheme)
        /// </summary>
        private void addPart(string strPart)
        {
            TextBlock title = new TextBlock() { Text = strPart, FontWeight = FontWeights.Bold, Margin = new Thickness(5) };
            m_lTexts.Add(title);
            m_stackMain.Children.Add(title);

            // Every public field of UITheme gets a line. getColor casts each one to Color, so a
            // public UITheme field of another type would throw when the display is refreshed.
            foreach (FieldInfo field in typeof(UITheme).GetFields())
            {
                // Key "part.field", e.g. "main.background". getPart reads the part before the dot
                // as a public field of UserTheme, so the names given to addPart must match those
                // fields.
                string strKey = strPart + "." + field.Name;
                TextBlock name = new TextBlock() { Text = field.Name, Width = 200, Margin = new Thickness(5), VerticalAlignment = VerticalAlignment.Center };
                TextBox input = new TextBox() { Width = 100, Margin = new Thickness(5) };
                Border swatch = new Border() { Width = 20, Height = 20, Margin = new Thickness(5), BorderThickness = new Thickness(1), BorderBrush = System.Windows.Media.Brushes.Gray };

                StackPanel line = new StackPanel() { Orientation = Orientation.Horizontal };
                line.Children.Add(name);
                line.Children.Add(input);
                line.Children.Add(swatch);
                m_stackMain.Children.Add(line);

                m_lTexts.Add(name);
                // Dictionary.Add throws on a duplicate key, so adding the same part twice fails
                // here.
                m_mapInputs.Add(strKey, input);
                m_mapSwatches.Add(strKey, swatch);
            }
        }

        private void BtnApply_Click(object sender, RoutedEventArgs e)
        {
            // Starts from the stored theme, so a colour whose text cannot be read keeps its stored
            // value.
            UserTheme theme = new UserTheme(m_theme);
            foreach (KeyValuePair<string, TextBox> entry in m_mapInputs)
            {
                try
                {
                    // ConvertFromString reads #RGB, #RRGGBB, #AARRGGBB and named colours; leading
                    // and trailing spaces are trimmed first.
                    System.Windows.Media.Color typed = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(entry.Value.Text.Trim());
                    setColor(theme, entry.Key, new Color(typed.A, typed.R, typed.G, typed.B));
                }
                catch (Exception)
                {
                    // Unreadable text: the colour keeps its value
                }
            }
            // The redisplay also rewrites any unreadable input with the colour actually kept.
            updateDisplaytUserTheme(theme);
            // Listeners get their own UserTheme built from the edited one, separate from the
            // instance held here.
            evNotifyUpdateUserTheme?.Invoke(this, new UserTheme(theme));
        }

        private static UITheme getPart(UserTheme theme, string strKey)
        {
            return (UITheme)typeof(UserTheme).GetField(strKey.Split('.')[0]).GetValue(theme);
        }

        private static Color getColor(UserTheme theme, string strKey)
        {
            return (Color)typeof(UITheme).GetField(strKey.Split('.')[1]).GetValue(getPart(theme, strKey));
        }

        private static void setColor(UserTheme theme, string strKey, Color color)
        {
            typeof(UITheme).GetField(strKey.Split('.')[1]).SetValue(getPart(theme, strKey), color);
        }
    }
}
