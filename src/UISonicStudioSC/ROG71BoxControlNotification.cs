/*
 * Mirrors state changes reported by the hardware box through its COM notification interface onto
 * MainWindow's playback and recording controls. Each of the four callbacks returns at once when no
 * window was supplied; otherwise it posts a delegate with BeginInvoke, so the COM caller does not
 * wait for the UI. The handlers share state held in ROG71BoxControlLib: DeviceTypeChanged and
 * ROG71ModeChanged store the current playback device type and HP 7.1 mode, and the mute and volume
 * handlers read them to route each event. Events for any other device type are ignored unless they
 * are for the microphone's master channel.
 */
using System;
using System.Windows.Threading;
using ROG71BoxControlCOMLib;
using nhBriveriaROG71APOV2SettingsWPFControls;

namespace UISonicStudioSC
{
    /// <summary>
    /// COM callback sink. Each handler queues its work on the window's dispatcher, because WPF
    /// controls may only be touched on their own thread.
    /// </summary>
    class ROG71BoxControlNotification : IROG71BoxControlNotificationClient
    {
        /// <summary>
        /// The window whose controls are written; when it is null, every handler does nothing.
        /// </summary>
        private MainWindow mainWindow;
        public ROG71BoxControlNotification(MainWindow AMainWindow)
        {
            this.mainWindow = AMainWindow;
        }

        /// <summary>
        /// Switches the playback panel to the new device type and reloads every playback mute and
        /// volume value from it.
        /// </summary>
        public void DeviceTypeChanged(EDeviceType DeviceType)
        {       
            if (mainWindow != null)
            {
                // Every control write here sits between _bUpdateUI = true and false; keep that
                // pair around any writes you add.
                mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    mainWindow._bUpdateUI = true;
                    // Set through the property before the refresh, so volumes are read from the
                    // new device's registry path.
                    ROG71BoxControlLib.CurrentPlaybackDeviceType = DeviceType;
                    // Only DT_SPEAKER sets the speaker view; any other reported type sets
                    // IsSpeakerType to false.
                    mainWindow.ROG71SpkHpSwitch.IsSpeakerType = (DeviceType == EDeviceType.DT_SPEAKER);
                    mainWindow.UpdateROG71PlaybackMuteAndVolume();
                    mainWindow._bUpdateUI = false;
                }));
            }
        }

        /// <summary>
        /// MuteState counts as muted only when it equals 1; any other value, such as 0 or 2, is
        /// treated as unmuted.
        /// </summary>
        public void MuteStateChanged(EDeviceType DeviceType, EChannelIndex ChannelIndex, int MuteState)
        {
            if (mainWindow != null)
            {
                mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    mainWindow._bUpdateUI = true;
                    // Only events for the current playback type update playback controls. The
                    // microphone only reports its master channel here.
                    if (DeviceType == ROG71BoxControlLib.CurrentPlaybackDeviceType)
                    {
                        // True when the channel is muted, and also always true for headphones with
                        // HP 7.1 mode off, whatever MuteState says.
                        bool bMutedLowLevelChannel = ((!ROG71BoxControlLib.IsSpeakerType() && !ROG71BoxControlLib.IsHP71ModeEnabled()) || (MuteState == 1));
                        
                        // Worked case: headphones with HP 7.1 off and CI_FRONT with MuteState 0
                        // give bMutedLowLevelChannel true, so the front checkbox is checked.
                        switch (ChannelIndex)
                        {
                            // The master checkbox follows MuteState alone and ignores the
                            // headphone override, so master can show unmuted while every channel
                            // shows muted.
                            case EChannelIndex.CI_MASTER:
                                mainWindow.ROG71PlaybackMuteCheckbox.IsChecked = (MuteState == 1);
                                break;
                            case EChannelIndex.CI_FRONT:
                                mainWindow.ROG71FrontMuteCheckbox.IsChecked = bMutedLowLevelChannel;
                                break;
                            case EChannelIndex.CI_CENTER:
                                mainWindow.ROG71CenterMuteCheckbox.IsChecked = bMutedLowLevelChannel;
                                break;
                            case EChannelIndex.CI_SUBWOOFER:
                                mainWindow.ROG71SubwooferMuteCheckbox.IsChecked = bMutedLowLevelChannel;
                                break;
                            case EChannelIndex.CI_SIDE:
                                mainWindow.ROG71SideMuteCheckbox.IsChecked = bMutedLowLevelChannel;
                                break;
                            case EChannelIndex.CI_REAR:
                                mainWindow.ROG71RearMuteCheckbox.IsChecked = bMutedLowLevelChannel;
                                break;
                            // Channels outside these six change nothing, but the flag is still
                            // cleared below.
                            default:
                                break;
                        }
                    }
                    else if (DeviceType == EDeviceType.DT_MICROPHONE && ChannelIndex == EChannelIndex.CI_MASTER)
                    {
                        // The recording mute checkbox is set only from microphone master events;
                        // other microphone channels fall through with no change.
                        mainWindow.ROG71RecordingMuteCheckbox.IsChecked = (MuteState == 1);
                    }
                    // Clearing the flag after the writes means any handler raised synchronously by
                    // IsChecked changes runs while the flag is still true.
                    mainWindow._bUpdateUI = false;
                }));
            }        
        }

        /// <summary>
        /// Mode is stored as received, with no range check, and then drives the full playback
        /// refresh.
        /// </summary>
        public void ROG71ModeChanged(int Mode)
        {       
            if (mainWindow != null)
            {
                mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    mainWindow._bUpdateUI = true;
                    // Stored before the refresh so the refresh sees the new mode.
                    ROG71BoxControlLib.CurrentHP71Mode = Mode;
                    // Reloads all playback values, not just those affected by the mode, so each
                    // channel control reflects the new mode.
                    mainWindow.UpdateROG71PlaybackMuteAndVolume();
                    mainWindow._bUpdateUI = false;
                }));
            }
        }

        /// <summary>
        /// Volume is the box's raw level; each case pairs the box channel with the matching
        /// ROG71ChannelIndex before computing the slider value.
        /// </summary>
        public void VolumeChanged(EDeviceType DeviceType, EChannelIndex ChannelIndex, UInt32 Volume)
        {
            if (mainWindow != null)
            {
                mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    mainWindow._bUpdateUI = true;
                    // A volume event for the inactive playback type is ignored here, so its slider
                    // shows it only after a later DeviceTypeChanged refresh.
                    if (DeviceType == ROG71BoxControlLib.CurrentPlaybackDeviceType)
                    {
                        switch (ChannelIndex)
                        {
                            case EChannelIndex.CI_MASTER:
                                // GetSyncVolumeValue keeps the registry's finer UI value while it
                                // still matches the box level.
                                mainWindow.ROG71PlaybackVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Master, Volume);
                                break;
                            case EChannelIndex.CI_FRONT:
                                mainWindow.ROG71FrontVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Front, Volume);
                                break;
                            case EChannelIndex.CI_CENTER:
                                mainWindow.ROG71CenterVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Center, Volume);
                                break;
                            case EChannelIndex.CI_SUBWOOFER:
                                mainWindow.ROG71SubwooferVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Subwoofer, Volume);
                                break;
                            case EChannelIndex.CI_SIDE:
                                mainWindow.ROG71SideVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Side, Volume);
                                break;
                            case EChannelIndex.CI_REAR:
                                mainWindow.ROG71RearVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Rear, Volume);
                                break;
                            // Unknown channels leave every slider unchanged.
                            default:
                                break;
                        }
                    }
                    else if (DeviceType == EDeviceType.DT_MICROPHONE && ChannelIndex == EChannelIndex.CI_MASTER)
                    {
                        // The microphone passes DT_MICROPHONE with Index_Master, so its value is
                        // synced against the recording device's master setting, not playback's.
                        mainWindow.ROG71RecordingVolumeSlider.Value = ROG71BoxControlLib.GetSyncVolumeValue(DeviceType, ROG71ChannelIndex.Index_Master, Volume);
                    }
                    // Resetting after the slider writes keeps the flag true while any ValueChanged
                    // handlers raised by those writes run.
                    mainWindow._bUpdateUI = false;
                }));
            }
        }
    }
}
