/*
 * A user control that lists recording devices and collapses itself when OK is clicked. It carries
 * a profile GUID as a dependency property, and a change callback copies new values into the plain
 * field that ProfileId reads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AudioDeviceManager;

namespace UISonicStudioSC
{
    /// <summary>
    /// Interaction logic for RecordMixer.xaml
    /// </summary>
    public partial class RecordMixer : UserControl
    {
        private Guid _profileID = Guid.Empty;
        public RecordMixer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Touches only the backing field, so setting it in code neither updates the dependency
        /// property nor runs OnNSProfileIdChanged.
        /// </summary>
        public Guid ProfileId
        {
            get
            {
                return _profileID;
            }
            set
            {
                _profileID = value;                
            }
        }

        public static readonly DependencyProperty ProfileIdProperty =
            DependencyProperty.Register("ProfileId", typeof(Guid), typeof(RecordMixer), new FrameworkPropertyMetadata(Guid.Empty,
                new PropertyChangedCallback(OnNSProfileIdChanged), new CoerceValueCallback(CoerceNSProfileId)));

        private static void OnNSProfileIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RecordMixer profileUserControl = (RecordMixer)d;
            Guid profileID = (Guid)e.NewValue;

            profileUserControl.ProfileId = profileID;
        }

        /// <summary>
        /// Any GUID, Guid.Empty included, is accepted unchanged.
        /// </summary>
        private static object CoerceNSProfileId(DependencyObject d, object value)
        {
            
            return value;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        public void SetAudioDeviceList(ICollection<AudioDevice> audioDeviceList)
        {
            // The list box shows this collection itself; later changes appear only if it raises
            // change notifications.
            RecordMixerListBox.ItemsSource = audioDeviceList;
        }
    }
}
