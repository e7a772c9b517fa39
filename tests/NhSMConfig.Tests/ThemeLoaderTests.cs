/*
 * Checks ThemeLoader.ThemesAssociation entries: IsAssociated accepts a hardware ID regardless of
 * letter case, rejects an unrelated ID, and the first entry's hardware ID is accepted by both
 * entries.
 */
using Xunit;

namespace NhSMConfig.Tests
{
    public class ThemeLoaderTests
    {
        [Fact]
        public void IsAssociated_IsCaseInsensitiveSubstringMatch()
        {
            ThemeLoader.HardwareThemeAssociation rog2 = ThemeLoader.ThemesAssociation[1];

            Assert.True(rog2.IsAssociated("hdaudio\\func_01&ven_10ec&dev_0295"));
            Assert.False(rog2.IsAssociated("USB\\VID_0B05&PID_1815"));
        }

        [Fact]
        public void FirstEntryId_IsMatchedByBothEntries()
        {
            string firstEntryHardware = "HDAUDIO\\FUNC_01&VEN_10EC&DEV_0900&SUBSYS_10438653&REV_1000";

            Assert.True(ThemeLoader.ThemesAssociation[0].IsAssociated(firstEntryHardware));
            // Both entries accept this ID, so any lookup that takes the first matching entry
            // depends on the list's order.
            Assert.True(ThemeLoader.ThemesAssociation[1].IsAssociated(firstEntryHardware));
        }
    }
}
