// Replacement for the ROG 7.1 parts of the maker's WPF controls library
// (nhBriveriaROG71APOV2SettingsWPFControls), which can't be had here: the channel index, the
// per-user store of UI values and the speaker/headphone switch. This machine has no registry, so
// RegistryUtil keeps its values in memory, by key path and value name.
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace nhBriveriaROG71APOV2SettingsWPFControls
{
    public enum ROG71ChannelIndex
    {
        Index_Unknown,
        Index_Front,
        Index_Center,
        Index_Subwoofer,
        Index_Side,
        Index_Rear,
        Index_Count,
        Index_Master
    }

    public static class RegistryUtil
    {
        private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

        public static void SetHKCURegistryKeyValue(string keyPath, string valueName, string value)
        {
            s_Values[keyPath + "\\" + valueName] = value;
        }

        public static string GetHKCURegistryKeyValue(string keyPath, string valueName, string defaultValue)
        {
            string value;
            return s_Values.TryGetValue(keyPath + "\\" + valueName, out value) ? value : defaultValue;
        }
    }

    /// <summary>
    /// A toggle that is pressed for speakers and released for headphones.
    /// </summary>
    public class SpeakerHeadphoneSwitch : ToggleButton
    {
        public bool IsSpeakerType
        {
            get { return IsChecked == true; }
            set { IsChecked = value; }
        }
    }
}
