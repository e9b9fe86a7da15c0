/*
 * Shows a gray italic hint in an empty text box whenever the box is loaded or loses focus, and
 * removes it when the box gains focus or a bound value arrives. ShowWatermark and HideWatermark
 * share the _isWatermarked flag and the saved Text binding. While the hint occupies Text, that
 * binding is parked on the private BoundText property, and it is moved back when the hint goes
 * away.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace RocketLauncher.UI.Controls
{
    public class TextBoxWatermarked : TextBox
    {
        public static readonly DependencyProperty WaterMarkProperty =
            DependencyProperty.Register(
            "Watermark",
            typeof(string),
            typeof(TextBoxWatermarked),
            new PropertyMetadata(OnWatermarkChanged));

        public string Watermark
        {
            get { return (string)GetValue(WaterMarkProperty); }
            set { SetValue(WaterMarkProperty, value); }
        }

        // While the hint is shown, the saved Text binding is applied here instead, so a source
        // value that arrives then still replaces the hint.
        private static readonly DependencyProperty BoundTextProperty =
            DependencyProperty.Register("BoundText", typeof(object), typeof(TextBoxWatermarked),
            new PropertyMetadata(OnBoundTextChanged));

        /// <summary>
        /// True only between ShowWatermark and HideWatermark; HideWatermark does nothing unless it
        /// is set.
        /// </summary>
        private bool _isWatermarked;
        /// <summary>
        /// The Text binding captured by ShowWatermark, or null when Text was not bound.
        /// </summary>
        private Binding _textBinding;

        public TextBoxWatermarked()
        {
            _isWatermarked = false;
            _textBinding = null;
            this.Loaded += (s, ea) => this.ShowWatermark();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.HideWatermark();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            this.ShowWatermark();
        }

        private static void OnWatermarkChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            var tb = sender as TextBoxWatermarked;
            // Before Loaded, the Loaded handler shows the hint, so changes are ignored until then.
            if (tb == null || !tb.IsLoaded)
                return;
            tb.ShowWatermark();
        }

        private static void OnBoundTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            var tb = (TextBoxWatermarked)sender;
            // A non-string source value fails the as-string cast and leaves the hint in place; for
            // example, an int of 42 does not hide it.
            if (tb._isWatermarked && !string.IsNullOrEmpty(ea.NewValue as string))
                tb.HideWatermark();
        }

        private void ShowWatermark()
        {
            // Once the hint is showing, Text is non-empty, so a repeated call does nothing and the
            // saved binding is not overwritten.
            if (string.IsNullOrEmpty(this.Text) && !string.IsNullOrEmpty(this.Watermark))
            {
                _isWatermarked = true;
                // The binding is saved and then moved to BoundText so the hint is not pushed to
                // the bound source. HideWatermark restores it.
                _textBinding =
                    BindingOperations.GetBinding(this, TextBox.TextProperty);
                BindingOperations.ClearBinding(this, TextBox.TextProperty);
                if (_textBinding != null)
                    this.SetBinding(BoundTextProperty, _textBinding);
                // These are set as local values so HideWatermark can drop them with ClearValue and
                // let styles or defaults apply again.
                this.Foreground = new SolidColorBrush(Colors.Gray);
                this.SetValue(TextBox.FontStyleProperty, FontStyles.Italic);
                this.Text = this.Watermark;
            }
        }

        private void HideWatermark()
        {
            if (_isWatermarked)
            {
                _isWatermarked = false;
                this.ClearValue(TextBox.ForegroundProperty);
                this.ClearValue(TextBox.FontStyleProperty);
                // Text is emptied while it is still unbound, so the empty string is not written to
                // the source; reattaching the binding then loads the source's current value.
                if (this.Text == this.Watermark)
                    this.Text = "";
                BindingOperations.ClearBinding(this, BoundTextProperty);
                if(_textBinding!=null)
                    this.SetBinding(TextBox.TextProperty, _textBinding);
            }
        }
    }
}
