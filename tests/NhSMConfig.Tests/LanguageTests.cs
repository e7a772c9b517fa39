/*
 * Checks that a Language built from an ENhLanguage value gets its code name and friendly name from
 * that value. Languages built from the same value are equal with equal hash codes, while one built
 * from another value, or null, is not.
 */
using LanguageManager;
using LanguageManagerCOMLib;
using Xunit;

namespace NhSMConfig.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void Identifier_FillsCodeNameAndFriendlyName()
        {
            Language french = new Language(ENhLanguage.NHLANG_FRENCH);

            Assert.Equal("fr-fr", french.CodeName);
            Assert.Equal("Français", french.FriendlyName);
        }

        [Fact]
        public void Equality_FollowsTheIdentifier()
        {
            Language french = new Language(ENhLanguage.NHLANG_FRENCH);
            Language sameFrench = new Language(ENhLanguage.NHLANG_FRENCH);

            Assert.True(french.Equals(sameFrench));
            Assert.Equal(french.GetHashCode(), sameFrench.GetHashCode());
            Assert.False(french.Equals(new Language(ENhLanguage.NHLANG_GERMAN)));
            Assert.False(french.Equals(null));
        }
    }
}
