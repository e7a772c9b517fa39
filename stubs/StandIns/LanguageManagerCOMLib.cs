// Stand-in for the language manager COM server (LanguageManagerCOMLib), which can't be had here.
// It keeps the current language in memory and tells its registered clients when it changes.
using System.Collections.Generic;

namespace LanguageManagerCOMLib
{
    public enum ENhLanguage
    {
        NHLANG_AMERICAN_ENGLISH,
        NHLANG_FRENCH,
        NHLANG_GERMAN,
        NHLANG_SIMPLIFIED_CHINESE,
        NHLANG_TRADITIONAL_CHINESE,
        NHLANG_ITALIAN,
        NHLANG_JAPANESE,
        NHLANG_KOREAN,
        NHLANG_RUSSIAN,
        NHLANG_POLISH,
        NHLANG_PORTUGUESE,
        NHLANG_SPANISH,
        NHLANG_DANISH,
        NHLANG_DUTCH,
        NHLANG_HUNGARIAN,
        NHLANG_ROMANIAN,
        NHLANG_SLOVENIAN,
        NHLANG_SWEDISH,
        NHLANG_TURKISH,
        NHLANG_UKRANIAN,
        NHLANG_ARABIC,
        NHLANG_CZECH,
        NHLANG_INDONESIAN,
        NHLANG_THAI,
        NHLANG_VIETNAMESE
    }

    public interface ILanguageNotificationClient
    {
        void LanguageChanged(ENhLanguage eLanguage);
    }

    public interface ILanguageManager
    {
        void RegisterNotificationClient(ILanguageNotificationClient client);
        void UnregisterNotificationClient(ILanguageNotificationClient client);
        void GetNhLanguage(ref ENhLanguage eLang);
        void SetNhLanguage(ENhLanguage eLang);
    }

    public class LanguageManagerCOMClass : ILanguageManager
    {
        private ENhLanguage _language = ENhLanguage.NHLANG_AMERICAN_ENGLISH;
        private readonly List<ILanguageNotificationClient> _clients = new List<ILanguageNotificationClient>();

        public void RegisterNotificationClient(ILanguageNotificationClient client)
        {
            _clients.Add(client);
        }

        public void UnregisterNotificationClient(ILanguageNotificationClient client)
        {
            _clients.Remove(client);
        }

        public void GetNhLanguage(ref ENhLanguage eLang)
        {
            eLang = _language;
        }

        public void SetNhLanguage(ENhLanguage eLang)
        {
            _language = eLang;
            foreach (ILanguageNotificationClient client in _clients.ToArray())
            {
                client.LanguageChanged(eLang);
            }
        }
    }
}
