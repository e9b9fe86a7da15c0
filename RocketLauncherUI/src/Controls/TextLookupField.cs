/*
 * A user control exposing a bindable string value through a dependency property and holding an
 * item list handed to it by callers.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls {
	/// <summary>
	/// Interaction logic for TextLookupField.xaml
	/// </summary>
	public partial class TextLookupField : UserControl {
		
		public TextLookupField() {
			this.InitializeComponent();
		}

		private ArrayList items;

		public void setItems(ArrayList items) {
			this.items = items;
		}
		
		/// <summary>
		/// Registered under the name "UserValue", which bindings use; reads return "value not set"
		/// until something assigns it.
		/// </summary>
		public static readonly DependencyProperty UCValueProperty = DependencyProperty.Register("UserValue", 
			typeof(string), typeof(TextLookupField), new UIPropertyMetadata("value not set"));

		public string UserValue {
			get { return (string)GetValue(UCValueProperty); }
			set { SetValue(UCValueProperty, value); }
		}

		private void btFind_Click(object sender, RoutedEventArgs e) {
		}
	}
}
