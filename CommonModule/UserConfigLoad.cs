/*
 * Exposes display settings as WPF dependency properties so they can take part in binding, styling
 * and change notification: a test string, foreground and background colors, and title and text
 * font families.
 */
using System.Windows;
using System.Windows.Media;

namespace CommonModule
{
    /// <summary>
    /// As a DependencyObject, it may only be read and written on the thread that created it.
    /// </summary>
    public class UserConfigLoad : DependencyObject
    {   
        #region TestProperty

        /// <summary>
        /// Each registered name is the wrapper's name without the Property suffix. The wrapper only
        /// forwards to GetValue and SetValue, so bindings that bypass it still see the same value.
        /// </summary>
        public static readonly DependencyProperty TestProperty =
            DependencyProperty.Register("Test", typeof(string), typeof(UserConfigLoad), new UIPropertyMetadata(""));

        public string Test
        {
            get { return (string)GetValue(TestProperty); }
            set { SetValue(TestProperty, value); }
        }

        #endregion

        #region ForegroundProperty

        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Color), typeof(UserConfigLoad), new UIPropertyMetadata(Colors.Black));

        public Color Foreground
        {
            get { return (Color)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        #endregion

        #region BackgroundProperty

        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Color), typeof(UserConfigLoad), new UIPropertyMetadata(Colors.White));

        public Color Background
        {
            get { return (Color)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        #endregion

        #region TitleFontFamilyProperty

        /// <summary>
        /// The default FontFamily is created once, at registration, and is shared by every instance
        /// that has not set its own value.
        /// </summary>
        public static readonly DependencyProperty TitleFontFamilyProperty =
            DependencyProperty.Register("TitleFontFamily", typeof(FontFamily), typeof(UserConfigLoad), new UIPropertyMetadata(new FontFamily("Microsoft YaHei")));

        public FontFamily TitleFontFamily
        {
            get { return (FontFamily)GetValue(TitleFontFamilyProperty); }
            set { SetValue(TitleFontFamilyProperty, value); }
        }

        #endregion

        #region  TextFontFamilyProperty

        public static readonly DependencyProperty TextFontFamilyProperty =
            DependencyProperty.Register("TextFontFamily", typeof(FontFamily), typeof(UserConfigLoad), new UIPropertyMetadata(new FontFamily("Microsoft YaHei")));

        public FontFamily TextFontFamily
        {
            get { return (FontFamily)GetValue(TextFontFamilyProperty); }
            set { SetValue(TextFontFamilyProperty, value); }
        }

        #endregion
    }
}
