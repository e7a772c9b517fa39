/*
 * Runs the main audio settings window. Once the window has a handle, it starts the radar display
 * drawn into it. On load it fills the recording mixer's device list and, if box control
 * initializes, copies the box's device type, playback and recording levels and mutes into the
 * controls. On close it shuts down box control, the raid mode and the display. The control
 * handlers send user changes back through ROG71BoxControlLib, and each skips the write while
 * _bUpdateUI is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using AudioDeviceManager;
using Common;
using NhSMConfig;
using nhBriveriaROG71APOV2SettingsWPFControls;

namespace UISonicStudioSC
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml. Each playback slider and check box carries its
    /// ROG71ChannelIndex in Tag.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// True while the controls are written from the box, so that their handlers do not write
        /// the same values back to it.
        /// </summary>
        public bool _bUpdateUI = false;

        /// <summary>
        /// The radar display client that Init returned, started with the window's handle.
        /// </summary>
        private IntPtr _smDisplayClient = IntPtr.Zero;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // Done in SourceInitialized because WPF has created the window handle by then; in the
            // constructor this handle would still be zero.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            _smDisplayClient = SonicMapperDisplay.Init(true);
            // The display target takes the window's Width and Height as they are at this moment;
            // nothing here passes a later resize on to it.
            SonicMapperDisplay.SetTarget(_smDisplayClient, hWnd, IntPtr.Zero, (Int32)Width, (Int32)Height);
            SonicMapperDisplay.Start(_smDisplayClient);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The devices go into a sorted set first, so the panel receives them ordered by name
            // rather than in the order they were found.
            CObservableSortedSet<AudioDevice> recordingDevices = new CObservableSortedSet<AudioDevice>();
            foreach (AudioDevice device in AudioDevice.GetRecordingDevices())
            {
                recordingDevices.Add(device);
            }
            RecordMixerPanel.SetAudioDeviceList(recordingDevices);

            if (ROG71BoxControlLib.InitializeROG71BoxControl(this))
            {
                // Set before writing the controls: assigning a slider's Value raises ValueChanged,
                // whose handler would otherwise send each value that was just read straight back
                // to the box.
                _bUpdateUI = true;
                ROG71SpkHpSwitch.IsSpeakerType = ROG71BoxControlLib.IsSpeakerType();
                UpdateROG71PlaybackMuteAndVolume();
                ROG71RecordingVolumeSlider.Value = ROG71BoxControlLib.GetRecordingVolume(ROG71ChannelIndex.Index_Master);
                ROG71RecordingMuteCheckbox.IsChecked = ROG71BoxControlLib.GetRecordingMute(ROG71ChannelIndex.Index_Master);
                _bUpdateUI = false;
            }
            // The firmware version and the raid mode are set up whether or not box control
            // initialized.
            FWVersionTextBlock.Text = ROG71BoxControlLib.GetFWVersion();
            StrixRaidModeLib.InitializeStrixRaidMode(this);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ROG71BoxControlLib.UninitializeROG71BoxControl();
            StrixRaidModeLib.UninitializeStrixRaidMode();
            // The display is stopped before its client is released.
            SonicMapperDisplay.Stop(_smDisplayClient);
            SonicMapperDisplay.Uninit(_smDisplayClient);
        }

        private void RecordMixerButton_Click(object sender, RoutedEventArgs e)
        {
            RecordMixerPanel.Visibility = Visibility.Visible;
        }

        private void ROGControlConfigButton_Click(object sender, RoutedEventArgs e)
        {
            ROGControlConfigPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reads master and the five channels from the box. As in
        /// ROG71BoxControlNotification.MuteStateChanged, the channel check boxes are also checked
        /// for headphones with HP 7.1 mode off.
        /// </summary>
        public void UpdateROG71PlaybackMuteAndVolume()
        {
            ROG71PlaybackVolumeSlider.Value = ROG71BoxControlLib.GetPlaybackVolume(ROG71ChannelIndex.Index_Master);
            ROG71PlaybackMuteCheckbox.IsChecked = ROG71BoxControlLib.GetPlaybackMute(ROG71ChannelIndex.Index_Master);

            bool bLowLevelChannelsOff = !ROG71BoxControlLib.IsSpeakerType() && !ROG71BoxControlLib.IsHP71ModeEnabled();
            foreach (Slider slider in new Slider[] { ROG71FrontVolumeSlider, ROG71CenterVolumeSlider, ROG71SubwooferVolumeSlider, ROG71SideVolumeSlider, ROG71RearVolumeSlider })
            {
                // Each channel slider's Tag must hold a ROG71ChannelIndex, or this cast throws.
                slider.Value = ROG71BoxControlLib.GetPlaybackVolume((ROG71ChannelIndex)slider.Tag);
            }
            foreach (CheckBox checkbox in new CheckBox[] { ROG71FrontMuteCheckbox, ROG71CenterMuteCheckbox, ROG71SubwooferMuteCheckbox, ROG71SideMuteCheckbox, ROG71RearMuteCheckbox })
            {
                // When bLowLevelChannelsOff is true, the || skips reading the box's mute for the
                // channel and the box is not asked at all.
                checkbox.IsChecked = bLowLevelChannelsOff || ROG71BoxControlLib.GetPlaybackMute((ROG71ChannelIndex)checkbox.Tag);
            }
        }

        private void ROG71SpkHpSwitch_Click(object sender, RoutedEventArgs e)
        {
            // A ToggleButton changes its state before raising Click, so IsSpeakerType is already
            // the user's new choice here.
            if (!_bUpdateUI)
                ROG71BoxControlLib.SetSpeakerHeadphoneType(ROG71SpkHpSwitch.IsSpeakerType);
        }

        private void PlaybackVolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bUpdateUI)
                ROG71BoxControlLib.SetPlaybackVolume((ROG71ChannelIndex)((Slider)sender).Tag, e.NewValue, true);
        }

        private void PlaybackMuteCheckbox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;
            // IsChecked == true counts an indeterminate (null) check box as unmuted.
            if (!_bUpdateUI)
                ROG71BoxControlLib.SetPlaybackMute((ROG71ChannelIndex)checkbox.Tag, checkbox.IsChecked == true);
        }

        private void RecordingVolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Recording uses only the master channel, so the sender's Tag is not read.
            if (!_bUpdateUI)
                ROG71BoxControlLib.SetRecordingVolume(ROG71ChannelIndex.Index_Master, e.NewValue, true);
        }

        private void RecordingMuteCheckbox_Click(object sender, RoutedEventArgs e)
        {
            if (!_bUpdateUI)
                ROG71BoxControlLib.SetRecordingMute(ROG71ChannelIndex.Index_Master, ROG71RecordingMuteCheckbox.IsChecked == true);
        }
    }
}
