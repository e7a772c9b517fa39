/*
 * Checks ROG71BoxControlLib's conversion between UI volumes and the box's firmware levels, and how
 * GetSyncVolumeValue chooses between a volume stored for a device type and one converted from the
 * box's level. The stored value is kept only while it converts to the level the box reports;
 * otherwise the converted level is returned.
 */
using nhBriveriaROG71APOV2SettingsWPFControls;
using ROG71BoxControlCOMLib;
using UISonicStudioSC;
using Xunit;

namespace NhSMConfig.Tests
{
    public class ROG71BoxControlLibTests
    {
        [Fact]
        public void VolumeConversions_MatchTheCommentsExamples()
        {
            // 50 and 75 map to levels 7 and 10, but level 10 maps back to 71, so a round trip need
            // not return the value it started from.
            Assert.Equal(7u, ROG71BoxControlLib.ConvertVolumeToFWUint(50));
            Assert.Equal(10u, ROG71BoxControlLib.ConvertVolumeToFWUint(75));
            Assert.Equal(50, ROG71BoxControlLib.ConvertVolumeToUIDouble(7));
            Assert.Equal(71, ROG71BoxControlLib.ConvertVolumeToUIDouble(10));
        }

        [Fact]
        public void GetSyncVolumeValue_KeepsStoredValueOnlyWhileItMatchesTheBox()
        {
            ROG71BoxControlLib.CurrentPlaybackDeviceType = EDeviceType.DT_SPEAKER;
            RegistryUtil.SetHKCURegistryKeyValue("SonicStudio\\Devices\\Speakers", "Volume_Front", "75");
            RegistryUtil.SetHKCURegistryKeyValue("SonicStudio\\Devices\\Speakers", "Volume_Master", "50");
            RegistryUtil.SetHKCURegistryKeyValue("SonicStudio\\Devices\\Microphone", "Volume_Master", "75");

            Assert.Equal(75, ROG71BoxControlLib.GetSyncVolumeValue(EDeviceType.DT_SPEAKER, ROG71ChannelIndex.Index_Front, 10));
            // Level 11 no longer matches the stored 75, which converts to 10, so the value
            // converted from 11 (79) is returned.
            Assert.Equal(79, ROG71BoxControlLib.GetSyncVolumeValue(EDeviceType.DT_SPEAKER, ROG71ChannelIndex.Index_Front, 11));
            // Rear has no stored value, so level 10 converts to 71.
            Assert.Equal(71, ROG71BoxControlLib.GetSyncVolumeValue(EDeviceType.DT_SPEAKER, ROG71ChannelIndex.Index_Rear, 10));
            // The microphone's stored 75 converts to level 10, which matches, so it is kept.
            Assert.Equal(75, ROG71BoxControlLib.GetSyncVolumeValue(EDeviceType.DT_MICROPHONE, ROG71ChannelIndex.Index_Master, 10));

            // The speakers' stored value is not read once headphones are the playback device.
            ROG71BoxControlLib.CurrentPlaybackDeviceType = EDeviceType.DT_HEADPHONE;
            // With the speakers' 75 not read, level 10 converts to 71.
            Assert.Equal(71, ROG71BoxControlLib.GetSyncVolumeValue(EDeviceType.DT_HEADPHONE, ROG71ChannelIndex.Index_Front, 10));
        }
    }
}
