/*
 * Holds the colours, fonts, font sizes and alignments that bound preview controls display, as a
 * plain notification source for WPF data binding. Every setter stores the new value first and then
 * raises PropertyChanged with its own property name, so a bound control re-reads an up-to-date
 * value. Setters raise the event even when the value is unchanged, and none of them validates or
 * converts its input.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;


namespace SecondaryWindow
{
    /// <summary>
    /// 「設定」画面の表面出力テストのための表示コントロールのバインディング設定にのみ使用されるクラス
    /// </summary>
    public class ScreenPreview : INotifyPropertyChanged
    {
        #region バインディングに用いるための設定
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached, since invoking a null delegate
        /// would throw NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion

        private Color foreground;
        /// <summary>
        /// 表面出力文字色（常に不透明を指定すること）
        /// </summary>
        public Color Foreground
        {
            get { return this.foreground; }
            set
            {
                this.foreground = value;
                // Notifying after the store means a listener that reads Foreground inside its
                // handler already sees the new colour.
                OnPropertyChanged("Foreground");
            }
        }


        /// <summary>
        /// Opacity is not enforced here; whatever alpha the caller passes is stored and announced
        /// as given.
        /// </summary>
        private Color background;
        /// <summary>
        /// 表面出力背景色（常に不透明を指定すること）
        /// </summary>
        public Color Background
        {
            get { return background; }
            set
            {
                this.background = value;
                OnPropertyChanged("Background");
            }
        }

        /// <summary>
        /// May be null until set; the preview then gets null through the binding, not a default
        /// font.
        /// </summary>
        private FontFamily titleFontFamily;
        /// <summary>
        /// タイトル文字のフォントを指定します。
        /// </summary>
        public FontFamily TitleFontFamily
        {
            get { return this.titleFontFamily; }
            set
            {
                this.titleFontFamily = value;
                OnPropertyChanged("TitleFontFamily");
            }
        }

        private FontFamily textFontFamily;
        /// <summary>
        /// 本文文字のフォントを指定します。
        /// </summary>
        public FontFamily TextFontFamily
        {
            get { return this.textFontFamily; }
            set
            {
                this.textFontFamily = value;
                OnPropertyChanged("TextFontFamily");
            }
        }

        /// <summary>
        /// Nullable so that "not specified" stays distinct from every number, including zero.
        /// </summary>
        private double? titleFontSize;
        /// <summary>
        /// タイトル文字のフォントサイズを指定します。未指定はnullです。
        /// </summary>
        public double? TitleFontSize
        {
            get { return this.titleFontSize; }
            set
            {
                // Null is a valid value to assign and is announced like any other size.
                this.titleFontSize = value;
                OnPropertyChanged("TitleFontSize");
            }
        }

        private double? textFontSize;
        /// <summary>
        /// 本文文字のフォントサイズを指定します。未指定はnullです。
        /// </summary>
        public double? TextFontSize
        {
            get { return this.textFontSize; }
            set
            {
                this.textFontSize = value;
                OnPropertyChanged("TextFontSize");
            }
        }

        /// <summary>
        /// Backing field for TitleAlignment; it starts at the enum's zero value until a caller sets
        /// it.
        /// </summary>
        private TextAlignment _titleAlignment;
        /// <summary>
        /// XAML binds by this name, so a rename must change the binding paths too.
        /// </summary>
        public TextAlignment TitleAlignment
        {
            get
            {
                return _titleAlignment;
            }
            set
            {
                _titleAlignment = value;
                // The string must match the property name, or bindings will not update.
                OnPropertyChanged("TitleAlignment");
            }
        }

        /// <summary>
        /// Backing field for TextAlignment; like the title field, it holds the enum's zero value
        /// until assigned.
        /// </summary>
        private TextAlignment _textAlignment;
        /// <summary>
        /// The property shares its type's name, which C# permits; the notification string below
        /// must stay "TextAlignment" to match the property, not the type.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                _textAlignment = value;
                OnPropertyChanged("TextAlignment");
            }
        }
    }
}
