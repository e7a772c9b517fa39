// Stand-in for the maker's audio device library (AudioDeviceManager), which can't be had here.
// AudioDevice is a named device, ordered by its name; the recording devices are the capture
// devices that /proc/asound/pcm lists, and none where that file does not exist.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace AudioDeviceManager
{
    public class AudioDevice : INotifyPropertyChanged, IComparable
    {
        private const string PcmListPath = "/proc/asound/pcm";

        private string _name;

        public AudioDevice(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int CompareTo(object obj)
        {
            return String.Compare(Name, ((AudioDevice)obj).Name, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Each line of the list reads "card-device: id : name : playback N : capture N".
        /// </summary>
        public static List<AudioDevice> GetRecordingDevices()
        {
            List<AudioDevice> devices = new List<AudioDevice>();
            if (File.Exists(PcmListPath))
            {
                foreach (string line in File.ReadAllLines(PcmListPath))
                {
                    string[] fields = line.Split(" : ");
                    if (fields.Length > 1 && fields.Any(field => field.Trim().StartsWith("capture")))
                        devices.Add(new AudioDevice(fields[1].Trim()));
                }
            }
            return devices;
        }
    }
}
