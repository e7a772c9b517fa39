// Stand-in for the control box (ROG71BoxControlCOMLib), a device that can't be had here. It holds
// the box in memory: always ready, firmware v1.0, the playback device type, the HP 7.1 mode, and a
// level (0-14) and a mute for each device type and channel. Each Set... stores the value and tells
// the registered clients through the matching callback.
using System;
using System.Collections.Generic;

namespace ROG71BoxControlCOMLib
{
    public enum EDeviceType
    {
        DT_UNKNOWN,
        DT_SPEAKER,
        DT_HEADPHONE,
        DT_MICROPHONE
    }

    public enum EChannelIndex
    {
        CI_UNKNOWN,
        CI_FRONT,
        CI_CENTER,
        CI_SUBWOOFER,
        CI_SIDE,
        CI_REAR,
        CI_COUNT,
        CI_MASTER
    }

    public interface IROG71BoxControlNotificationClient
    {
        void DeviceTypeChanged(EDeviceType DeviceType);
        void MuteStateChanged(EDeviceType DeviceType, EChannelIndex ChannelIndex, int MuteState);
        void ROG71ModeChanged(int Mode);
        void VolumeChanged(EDeviceType DeviceType, EChannelIndex ChannelIndex, UInt32 Volume);
    }

    public class ROG71BoxControlCOM
    {
        private const UInt32 MaxLevel = 14;

        private EDeviceType _deviceType = EDeviceType.DT_SPEAKER;
        private int _hp71Mode = 0;
        private readonly Dictionary<Tuple<EDeviceType, EChannelIndex>, UInt32> _levels = new Dictionary<Tuple<EDeviceType, EChannelIndex>, UInt32>();
        private readonly Dictionary<Tuple<EDeviceType, EChannelIndex>, int> _mutes = new Dictionary<Tuple<EDeviceType, EChannelIndex>, int>();
        private readonly List<IROG71BoxControlNotificationClient> _clients = new List<IROG71BoxControlNotificationClient>();

        public void Initialize(out int deviceIsReady)
        {
            deviceIsReady = 1;
        }

        public void RegisterNotificationClient(IROG71BoxControlNotificationClient client)
        {
            _clients.Add(client);
        }

        public void UnregisterNotificationClient(IROG71BoxControlNotificationClient client)
        {
            _clients.Remove(client);
        }

        public void GetVersionNumber(out UInt32 Major, out UInt32 Minor)
        {
            Major = 1;
            Minor = 0;
        }

        public void Get71ModeHP(out int Mode)
        {
            Mode = _hp71Mode;
        }

        public void GetDeviceType(out EDeviceType DeviceType)
        {
            DeviceType = _deviceType;
        }

        public void SetDeviceType(EDeviceType DeviceType)
        {
            _deviceType = DeviceType;
            foreach (IROG71BoxControlNotificationClient client in _clients.ToArray())
            {
                client.DeviceTypeChanged(DeviceType);
            }
        }

        public void GetVolume(EDeviceType DeviceType, EChannelIndex ChannelIndex, out UInt32 Volume)
        {
            _levels.TryGetValue(Tuple.Create(DeviceType, ChannelIndex), out Volume);
        }

        public void SetVolume(EDeviceType DeviceType, EChannelIndex ChannelIndex, UInt32 Volume)
        {
            Volume = Math.Min(Volume, MaxLevel);
            _levels[Tuple.Create(DeviceType, ChannelIndex)] = Volume;
            foreach (IROG71BoxControlNotificationClient client in _clients.ToArray())
            {
                client.VolumeChanged(DeviceType, ChannelIndex, Volume);
            }
        }

        public void GetMute(EDeviceType DeviceType, EChannelIndex ChannelIndex, out int MuteState)
        {
            _mutes.TryGetValue(Tuple.Create(DeviceType, ChannelIndex), out MuteState);
        }

        public void SetMute(EDeviceType DeviceType, EChannelIndex ChannelIndex, int MuteState)
        {
            _mutes[Tuple.Create(DeviceType, ChannelIndex)] = MuteState;
            foreach (IROG71BoxControlNotificationClient client in _clients.ToArray())
            {
                client.MuteStateChanged(DeviceType, ChannelIndex, MuteState);
            }
        }
    }
}
