/*
 * Wraps a COM control-box object for a 7.1 audio device, giving static access to playback and
 * recording volume, mute, speaker/headphone type and firmware version. InitializeROG71BoxControl
 * must run first: it creates the COM object, reads the device type and headphone 7.1 mode, and
 * registers a notification client. While that object is null, every other call does nothing or
 * returns a default. The UI works in 0–100 but the box stores 15 steps (0–14), so each volume set
 * also writes the UI value to the current user's registry. Each volume get then uses
 * GetSyncVolumeValue to prefer the finer registry value while it still matches the box.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using ROG71BoxControlCOMLib;
using nhBriveriaROG71APOV2SettingsWPFControls;

namespace UISonicStudioSC
{
    class ROG71BoxControlLib
    {
        // Class member variable
        private const uint VolumeRange = 0xE; // 0-14

        /// <summary>
        /// Null until InitializeROG71BoxControl succeeds, and set back to null when it fails; every
        /// public call checks it before touching the box.
        /// </summary>
        private static ROG71BoxControlCOM ROG71BoxCtrl = null;
        /// <summary>
        /// Kept so the same client object can be passed to UnregisterNotificationClient.
        /// </summary>
        private static ROG71BoxControlNotification ROG71BoxCtrlNotification = null;
        private static EDeviceType _CurrentPlaybackDeviceType = EDeviceType.DT_UNKNOWN;
        /// <summary>
        /// Public field so Get71ModeHP can write it directly as an out argument.
        /// </summary>
        public static int CurrentHP71Mode = 0; // 0 - virtual, 1 - real

        /// <summary>
        /// The setter also re-points the playback registry path, so the path follows the device
        /// type; writing the backing field directly would skip that.
        /// </summary>
        public static EDeviceType CurrentPlaybackDeviceType 
        {
            set
            { 
                _CurrentPlaybackDeviceType = value;
                UpdateCurrentPlaybackVolumeRegPath(); 
            }
            get
            {
                return _CurrentPlaybackDeviceType;
            }
        }

        private static string SpeakersVolumeRegPath = "SonicStudio\\Devices\\Speakers";
        private static string HeadphonesVolumeRegPath = "SonicStudio\\Devices\\Headphones";
        private static string MicrophoneVolumeRegPath = "SonicStudio\\Devices\\Microphone";
        /// <summary>
        /// Empty until CurrentPlaybackDeviceType is first assigned through its setter, which
        /// InitializeROG71BoxControl does before any volume call can pass its null check.
        /// </summary>
        private static string CurrentPlaybackDeviceVolumeRegPath = "";
        /// <summary>
        /// Recording always uses the microphone path; unlike playback it has no device-type switch.
        /// </summary>
        private static string CurrentRecordingDeviceVolumeRegPath = MicrophoneVolumeRegPath;

        // Initialize control box
        public static bool InitializeROG71BoxControl(MainWindow mainWindow)
        {
            // The device is only opened while no object exists; once one does, a later call just
            // reports that it is open.
            if (ROG71BoxCtrl == null)
            {
                try
                {
                    ROG71BoxCtrl = new ROG71BoxControlCOM();
                    int deviceIsReady;
                    ROG71BoxCtrl.Initialize(out deviceIsReady);
                    // On any other value the object is dropped, so the next call starts over.
                    if (deviceIsReady == 1)
                    {
                        EDeviceType deviceType = EDeviceType.DT_UNKNOWN;
                        ROG71BoxCtrl.GetDeviceType(out deviceType);
                        // Goes through the property setter so the playback registry path is chosen
                        // before any volume is read or written.
                        ROG71BoxControlLib.CurrentPlaybackDeviceType = deviceType;
                        ROG71BoxCtrl.Get71ModeHP(out ROG71BoxControlLib.CurrentHP71Mode);
                        // Register callback function
                        ROG71BoxCtrlNotification = new ROG71BoxControlNotification(mainWindow);
                        // Registration comes last, after type and mode are stored, so
                        // notifications are only set up for a ready device.
                        ROG71BoxCtrl.RegisterNotificationClient(ROG71BoxCtrlNotification);
                    }
                    else
                        ROG71BoxCtrl = null;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    ROG71BoxCtrl = null;
                }
            }
            return (ROG71BoxCtrl != null);
        }

        public static void UninitializeROG71BoxControl()
        {
            if (ROG71BoxCtrl != null)
            {
                try
                {
                    // Errors while unregistering are ignored.
                    ROG71BoxCtrl.UnregisterNotificationClient(ROG71BoxCtrlNotification);
                }
                catch { }
            }
        }

        public static string GetFWVersion()
        { 
            // Stays empty if the version query throws, so the caller gets "" rather than the NA
            // text used when no box is open. Example: major 1, minor 5 gives "Control Box FW
            // v1.5".
            String Version = "";
            if (ROG71BoxCtrl != null)
            {
                try
                {
                    UInt32 Major, Minor;
                    ROG71BoxCtrl.GetVersionNumber(out Major, out Minor);
                    Version = "Control Box FW v" + Major.ToString() + "." + Minor.ToString();
                }
                catch{ }
            }

            else
                Version = "Control Box FW - NA - ";

            return Version;
        }

        public static Boolean IsSpeakerType()
        {
            return (CurrentPlaybackDeviceType == EDeviceType.DT_SPEAKER);
        }

        public static Boolean IsHP71ModeEnabled()
        {
            return (CurrentHP71Mode == 1);
        }

        public static void SetSpeakerHeadphoneType(Boolean AIsSpeaker)
        {
            // Writes only to the box; CurrentPlaybackDeviceType and the playback registry path are
            // not changed here.
            if (ROG71BoxCtrl != null)
            {
                try
                {
                    if (AIsSpeaker)
                        ROG71BoxCtrl.SetDeviceType(EDeviceType.DT_SPEAKER);
                    else
                        ROG71BoxCtrl.SetDeviceType(EDeviceType.DT_HEADPHONE);
                }
                catch { }
            }
        }

        public static Double GetPlaybackVolume(ROG71ChannelIndex AChannelIndex)
        {
            if (ROG71BoxCtrl != null)
            {
                // If GetVolume throws, Volume stays 0 and is still passed on for reconciliation
                // with the registry.
                UInt32 Volume = 0;
                try
                {
                    ROG71BoxCtrl.GetVolume(CurrentPlaybackDeviceType, GetEChannelIndex(AChannelIndex), out Volume);
                }
                catch { }
                return GetSyncVolumeValue(CurrentPlaybackDeviceType, AChannelIndex, Volume);
            }
            // 0 when no box is open.
            return 0;
        }

        public static void SetPlaybackVolume(ROG71ChannelIndex AChannelIndex, Double AVolume, Boolean ASetCtrlBox)
        {
            if (ROG71BoxCtrl != null)
            {
                // Store UX value into registry
                RegistryUtil.SetHKCURegistryKeyValue(CurrentPlaybackDeviceVolumeRegPath, GetVolumeRegKeyName(AChannelIndex), AVolume.ToString());
                
                // Set ctrl box volume
                if (ASetCtrlBox)
                {
                    // The registry keeps the UI value even when ASetCtrlBox is false; only the box
                    // write depends on the flag. Example: UI 50 becomes step 7.
                    UInt32 Volume = ConvertVolumeToFWUint(AVolume);
                    try
                    {
                        ROG71BoxCtrl.SetVolume(CurrentPlaybackDeviceType, GetEChannelIndex(AChannelIndex), Volume);
                    }
                    catch { }
                }

            }
        }

        public static Boolean GetPlaybackMute(ROG71ChannelIndex AChannelIndex)
        {
            if (ROG71BoxCtrl != null)
            {
                int MuteState = 0;
                try
                {
                    ROG71BoxCtrl.GetMute(CurrentPlaybackDeviceType, GetEChannelIndex(AChannelIndex), out MuteState);
                    // True only for a state of exactly 1; a failed call or no open box gives
                    // false.
                    return (MuteState == 1);
                }
                catch { }
            }
            return false;
        }

        public static void SetPlaybackMute(ROG71ChannelIndex AChannelIndex, Boolean AMute)
        {
            if (ROG71BoxCtrl != null)
            {
                // 1 for muted, 0 for unmuted, the same encoding the mute getters read back.
                int MuteState = AMute ? 1 : 0;
                try
                {
                    ROG71BoxCtrl.SetMute(CurrentPlaybackDeviceType, GetEChannelIndex(AChannelIndex), MuteState);
                }
                catch { }
            }
        }

        public static Double GetRecordingVolume(ROG71ChannelIndex AChannelIndex)
        {
            if (ROG71BoxCtrl != null)
            {
                UInt32 Volume = 0;
                try
                {
                    // Recording calls always address the microphone, whatever
                    // CurrentPlaybackDeviceType holds.
                    ROG71BoxCtrl.GetVolume(EDeviceType.DT_MICROPHONE, GetEChannelIndex(AChannelIndex), out Volume);
                }
                catch { }
                return GetSyncVolumeValue(EDeviceType.DT_MICROPHONE, AChannelIndex, Volume);
            }
            return 0;
        }

        public static void SetRecordingVolume(ROG71ChannelIndex AChannelIndex, Double AVolume, Boolean ASetCtrlBox)
        {
            if (ROG71BoxCtrl != null)
            {
                // Store UX value into registry
                RegistryUtil.SetHKCURegistryKeyValue(CurrentRecordingDeviceVolumeRegPath, GetVolumeRegKeyName(AChannelIndex), AVolume.ToString());

                // Set ctrl box volume
                if (ASetCtrlBox)
                {
                    UInt32 Volume = ConvertVolumeToFWUint(AVolume);
                    try
                    {
                        ROG71BoxCtrl.SetVolume(EDeviceType.DT_MICROPHONE, GetEChannelIndex(AChannelIndex), Volume);
                    }
                    catch { }
                }
            }
        }

        public static Boolean GetRecordingMute(ROG71ChannelIndex AChannelIndex)
        {
            if (ROG71BoxCtrl != null)
            {
                int MuteState = 0;
                try
                {
                    ROG71BoxCtrl.GetMute(EDeviceType.DT_MICROPHONE, GetEChannelIndex(AChannelIndex), out MuteState);
                    return (MuteState == 1);
                }
                catch { }
            }
            return false;
        }

        public static void SetRecordingMute(ROG71ChannelIndex AChannelIndex, Boolean AMute)
        {
            if (ROG71BoxCtrl != null)
            {
                int MuteState = AMute ? 1 : 0;
                try
                {
                    ROG71BoxCtrl.SetMute(EDeviceType.DT_MICROPHONE, GetEChannelIndex(AChannelIndex), MuteState);
                }
                catch { }
            }
        }

        /// <summary>
        /// Maps each UI channel value to its COM counterpart; anything outside the listed cases
        /// maps to CI_UNKNOWN.
        /// </summary>
        private static EChannelIndex GetEChannelIndex(ROG71ChannelIndex AChannelIndex)
        {
            switch(AChannelIndex)
            {
                case ROG71ChannelIndex.Index_Unknown:
                    return EChannelIndex.CI_UNKNOWN;
                case ROG71ChannelIndex.Index_Front:
                    return EChannelIndex.CI_FRONT;
                case ROG71ChannelIndex.Index_Center:
                    return EChannelIndex.CI_CENTER;
                case ROG71ChannelIndex.Index_Subwoofer:
                    return EChannelIndex.CI_SUBWOOFER;
                case ROG71ChannelIndex.Index_Side:
                    return EChannelIndex.CI_SIDE;
                case ROG71ChannelIndex.Index_Rear:
                    return EChannelIndex.CI_REAR;
                case ROG71ChannelIndex.Index_Count:
                    return EChannelIndex.CI_COUNT;
                case ROG71ChannelIndex.Index_Master:
                    return EChannelIndex.CI_MASTER;
                default:
                    return EChannelIndex.CI_UNKNOWN;
            }
        }

        public static UInt32 ConvertVolumeToFWUint(Double AVolume)
        {
            // Scales 0–100 to a step 0–14. Math.Round rounds halves to even: 25 → 3.5 → 4, 75 →
            // 10.5 → 10, 37 → 5.18 → 5. Inputs above 100 give steps above 14.
            return (UInt32)Math.Round((AVolume / 100) * VolumeRange);
        }

        public static Double ConvertVolumeToUIDouble(UInt32 AVolume)
        {
            // Inverse scaling rounded to whole percent: step 5 → 35.71 → 36, step 7 → 50. With
            // only 15 steps most UI values do not survive a round trip (37 → 5 → 36).
            return Math.Round((AVolume / (Double)VolumeRange) * 100);
        }

        // Helper function for registry
        private static string GetVolumeRegKeyName(ROG71ChannelIndex AChannelIndex)
        {
            // Index_Count has no key of its own and shares Volume_Unknown with unknown and
            // unlisted values.
            switch (AChannelIndex)
            {
                case ROG71ChannelIndex.Index_Unknown:
                    return "Volume_Unknown";
                case ROG71ChannelIndex.Index_Front:
                    return "Volume_Front";
                case ROG71ChannelIndex.Index_Center:
                    return "Volume_Center";
                case ROG71ChannelIndex.Index_Subwoofer:
                    return "Volume_Subwoofer";
                case ROG71ChannelIndex.Index_Side:
                    return "Volume_Side";
                case ROG71ChannelIndex.Index_Rear:
                    return "Volume_Rear";
                case ROG71ChannelIndex.Index_Count:
                    return "Volume_Unknown";
                case ROG71ChannelIndex.Index_Master:
                    return "Volume_Master";
                default:
                    return "Volume_Unknown";
            }
        }

        private static void UpdateCurrentPlaybackVolumeRegPath()
        {
            // A speaker selects the Speakers path; headphone or any other type, DT_UNKNOWN
            // included, selects the Headphones path.
            CurrentPlaybackDeviceVolumeRegPath = IsSpeakerType() ? SpeakersVolumeRegPath : HeadphonesVolumeRegPath;
        }

        /// <summary>
        /// Picks the volume the UI shows. The registry holds the exact UI value last set, the box
        /// only a step. If the stored value still maps to the box's step, the finer registry value
        /// wins; otherwise the box changed elsewhere and its step is converted. Example: registry
        /// "37" maps to 5; box at 5 returns 37, box at 6 returns 43.
        /// </summary>
        public static Double GetSyncVolumeValue(EDeviceType DeviceType, ROG71ChannelIndex AChannelIndex, UInt32 CtrlBoxVolume)
        {
            // A type equal to the current playback type reads the playback path; every other type,
            // DT_MICROPHONE included, reads the recording path.
            string RegistryPath = DeviceType == CurrentPlaybackDeviceType ? CurrentPlaybackDeviceVolumeRegPath : CurrentRecordingDeviceVolumeRegPath;
            string RegVolumeValue = "";
            
            // Get from registry key.
            RegVolumeValue = RegistryUtil.GetHKCURegistryKeyValue(RegistryPath, GetVolumeRegKeyName(AChannelIndex), "");

            // Check whether the value is the same between registry & controlbox
            if (RegVolumeValue != "")
            {
                Double RegValueOfUI = 0;
                UInt32 RegValueOfCtrlBox = 0;
                try
                {
                    // Parses with the current culture, matching the ToString used when writing. If
                    // parsing fails both values stay 0, so 0 is returned only when the box is also
                    // at step 0.
                    RegValueOfUI = Convert.ToDouble(RegVolumeValue);
                    RegValueOfCtrlBox = ConvertVolumeToFWUint(RegValueOfUI);
                }
                catch (Exception)
                {   
                }
                
                if (RegValueOfCtrlBox != CtrlBoxVolume)
                    return ConvertVolumeToUIDouble(CtrlBoxVolume);
                else
                    return RegValueOfUI;
            }
            else
                return ConvertVolumeToUIDouble(CtrlBoxVolume);
        }
    }
}
