/*
 * A user control that hides itself when its OK button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace UISonicStudioSC
{
    /// <summary>
    /// Interaction logic for ROGControlConfig.xaml
    /// </summary>
    public partial class ROGControlConfig : UserControl
    {
        public ROGControlConfig()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the control's layout space, so nearby elements do
            // not shift.
            Visibility = Visibility.Hidden;
        }

    }
}
