/*
 * Answers the Strix RAID-mode calls with fixed results and no device access. Initialization
 * reports failure, the setters and combo-box helpers do nothing, and status reads as unplugged
 * with custom mode off. Power always reads as on and the version is empty.
 */
using System;
using System.Windows.Controls;

namespace UISonicStudioSC
{
    class StrixRaidModeLib
    {
        /// <summary>
        /// Callers see false, the same result as a failed device start.
        /// </summary>
        public static Boolean InitializeStrixRaidMode(MainWindow mainWindow)
        {
            // No Strix device will be supported in this branch
            return false;
        }

        public static void UninitializeStrixRaidMode()
        {
            return;
        }

        public static void InitializeStrixRaidModeComboBox(ComboBox cmbStrixRaidMode, Boolean isVSurroundSupported)
        {
            return;
        }

        public static void UpdateRaidModeSurroundTitle(Boolean isVSurroundSupported)
        {
            return;
        }

        public static void SelectStrixRaidModeComboBoxItem(object comboboxItem)
        {
            return;
        }

        public static void GetStrixRaidModeStatus(out Boolean isStatePlugged, out Boolean isCustomModeEnabled)
        {
            isStatePlugged = false;
            isCustomModeEnabled = false;
        }

        public static void SetStrixRaidModeCustomMode(Boolean CustomModeEnabled)
        {
            return;
        }

        /// <summary>
        /// PowerState is fixed at 1, so this always returns true.
        /// </summary>
        public static Boolean CheckStrixBoxPowerStatus()
        {
            int PowerState = 1; // Always return power on state
            return (PowerState != 0);
        }

        public static string GetStrixBoxVersion()
        {
            String BoxVersion = "";
            return BoxVersion;
        }
    }
}
