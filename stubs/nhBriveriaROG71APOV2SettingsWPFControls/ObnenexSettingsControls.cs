// Replacement for the Obnenex settings controls of the maker's WPF controls library
// (nhBriveriaROG71APOV2SettingsWPFControls), which can't be had here: the library's own settings
// control, and an On/Off radio pair.
using System.Windows.Controls;
using ObnenexSettingsControlLib;

namespace ObnenexSettingsWPFControls
{
    public static class ObnenexSettingsControl
    {
        public static INSControl s_ObnenexSettings = new NSControlClass();
    }

    public class ObnenexSettingsOnOffRadio : StackPanel
    {
        public ObnenexSettingsOnOffRadio()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(new RadioButton { Content = "On" });
            Children.Add(new RadioButton { Content = "Off", IsChecked = true });
        }
    }
}
