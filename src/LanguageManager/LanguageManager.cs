using LanguageManagerCOMLib;
using System;
using System.Windows;

namespace LanguageManager
{
	/// <summary>
	/// Language class for Initializing the resources according to Language Identifier.
	/// </summary>
	public class Language
	{
		/// <summary>
		/// Gets or sets the Language Identifier which associated with Language.
		/// </summary>
		/// <value>
		/// The ELANG.
		/// </value>
		public ENhLanguage ELang
		{
			get { return _ELang; }
			// Setting ELang is what fills CodeName and FriendlyName. The parameterless constructor
			// leaves both null.
			set {
					_ELang = value;
					this.Fill();
				}
		}

		private ENhLanguage _ELang;

		/// <summary>
		/// Gets the name of the friendly.
		/// </summary>
		/// <value>
		/// The name of the friendly.
		/// </value>
		public string FriendlyName { get; private set; }

		/// <summary>
		/// Gets the name of the code.
		/// </summary>
		/// <value>
		/// The name of the code.
		/// </value>
		public string CodeName { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Language"/> class.
		/// </summary>
		public Language()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Language"/> class.
		/// </summary>
		/// <param name="elang">The Language Identifier.</param>
		public Language(ENhLanguage elang)
		{
			ELang = elang;
		}

		/// <summary>
		/// fill the code naming and friendly naming from the language Identifier
		/// </summary>
		private void Fill()
		{
			// An identifier not listed leaves CodeName and FriendlyName unchanged. A null CodeName
			// concatenates as nothing, so LoadResources then builds a path with no language code.
			switch (_ELang)
			{
				case ENhLanguage.NHLANG_FRENCH:
					CodeName = "fr-fr";
					FriendlyName = "Français";
					break;
				case ENhLanguage.NHLANG_GERMAN:
					CodeName = "de-DE";
					FriendlyName = "Deutsch";
					break;
				case ENhLanguage.NHLANG_SIMPLIFIED_CHINESE:
					CodeName = "zh-CN";
					FriendlyName = "简体中文";
					break;
				case ENhLanguage.NHLANG_TRADITIONAL_CHINESE:
					CodeName = "zh-TW";
					FriendlyName = "繁體中文";
					break;
				case ENhLanguage.NHLANG_ITALIAN:
					CodeName = "it-IT";
					FriendlyName = "Italiano";
					break;
				case ENhLanguage.NHLANG_JAPANESE:
					CodeName = "ja-JP";
					FriendlyName = "日本語";
					break;
				case ENhLanguage.NHLANG_KOREAN:
					CodeName = "ko-KR";
					FriendlyName = "한국어";
					break;
				case ENhLanguage.NHLANG_RUSSIAN:
					CodeName = "ru-RU";
					FriendlyName = "Русский";
					break;
				case ENhLanguage.NHLANG_POLISH:
					CodeName = "pl-PL";
					FriendlyName = "Polski";
					break;
				case ENhLanguage.NHLANG_PORTUGUESE:
					CodeName = "pt-PT";
					FriendlyName = "Português";
					break;
				case ENhLanguage.NHLANG_SPANISH:
					CodeName = "es-ES";
					FriendlyName = "Español";
					break;
				case ENhLanguage.NHLANG_AMERICAN_ENGLISH:
					CodeName = "en-US";
					FriendlyName = "English";
					break;
				case ENhLanguage.NHLANG_DANISH:
					CodeName = "da-DK";
					FriendlyName = "Danish";
					break;
				case ENhLanguage.NHLANG_DUTCH:
					CodeName = "nl-NL";
					FriendlyName = "Dutch";
					break;
				case ENhLanguage.NHLANG_HUNGARIAN:
					CodeName = "hu-HU";
					FriendlyName = "Hungarian";
					break;
				case ENhLanguage.NHLANG_ROMANIAN:
					CodeName = "ro-RO";
					FriendlyName = "Romanian";
					break;
				case ENhLanguage.NHLANG_SLOVENIAN:
					CodeName = "sl-SI";
					FriendlyName = "Slovenian";
					break;
				case ENhLanguage.NHLANG_SWEDISH:
					CodeName = "sv-SE";
					FriendlyName = "Swedish";
					break;
				case ENhLanguage.NHLANG_TURKISH:
					CodeName = "tr-TR";
					FriendlyName = "Turkish";
					break;
				case ENhLanguage.NHLANG_UKRANIAN:
					CodeName = "uk-UA";
					FriendlyName = "Ukrainian";
					break;
				case ENhLanguage.NHLANG_ARABIC:
					CodeName = "ar-AE";
					FriendlyName = "العربية";
					break;
				case ENhLanguage.NHLANG_CZECH:
					CodeName = "cs-CS";
					FriendlyName = "Czech";
					break;
				case ENhLanguage.NHLANG_INDONESIAN:
					CodeName = "id-ID";
					FriendlyName = "Indonesian";
					break;
				case ENhLanguage.NHLANG_THAI:
					CodeName = "th-TH";
					FriendlyName = "Thai";
					break;
				case ENhLanguage.NHLANG_VIETNAMESE:
					CodeName = "vi-VI";
					FriendlyName = "Vietnamese";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Returns the friendly name of the Language.
		/// </summary>
		/// <returns>
		/// The friendly name.
		/// </returns>
		public override string ToString()
		{
			return FriendlyName;
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// Equality and the hash both depend only on ELang, so two Language objects for the
			// same identifier act as the same key.
			if (obj is Language)
			{
				var obj2 = (Language)obj;
				return (this.ELang == obj2.ELang);
			}
			
			return false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			return (int)ELang;
		}
	}

    /// <summary>
    /// LanguageManager is the top level class interface the consumers which need to be localized the message 
    /// and comes with the default resource dictionary. 
    /// </summary>
    public class Manager : ILanguageNotificationClient
    {
        /// <summary>
        /// Selects the file layout in LoadResources. The generated layout keeps one file per
        /// language directly under Localization; the default layout keeps one subfolder per
        /// language.
        /// </summary>
        public enum LocalizationResourceType
        {
            LocalizationFileGenerated = 0,
            DefaultMVSLocalizationFiles = 1
        }

        private ResourceDictionary resources;
        /// <summary>
        /// The selected language's dictionary merged over English; null while English is selected.
        /// </summary>
        private ResourceDictionary selectedResources;
        private ILanguageManager languageManagerCOM;
        /// <summary>
        /// Makes a second InitializeUILanguage throw until UninitializeUILanguage resets it.
        /// </summary>
        private bool isInitialized = false;
        private LocalizationResourceType locType;

        public event EventHandler LanguageChangedEvent;

        public Manager()
        {

        }

        public Manager(LocalizationResourceType locType)
        {
            this.locType = locType;
        }
        /// <summary>
        /// Initialize Language resources according to the Obnenex settings
        /// </summary>
        /// <param name="resources"></param>
        public void InitializeUILanguage(ResourceDictionary resources)
        {
            if (isInitialized)
            {
                throw new Exception("LanguageManager Already iniatialized!");
            }

            // Must be set before registering, because LanguageChanged merges into this dictionary
            // and can be called once registration is done.
            this.resources = resources;

            languageManagerCOM = new LanguageManagerCOMClass();
            languageManagerCOM.RegisterNotificationClient(this);
            
            ENhLanguage eLang = default(ENhLanguage);
            languageManagerCOM.GetNhLanguage(ref eLang);

            // English is always merged first as the base, and the selected language is merged
            // after it. Later merged dictionaries win on lookup, so keys missing from a
            // translation fall back to English.
            LoadResources(resources, ENhLanguage.NHLANG_AMERICAN_ENGLISH);
            if (eLang != ENhLanguage.NHLANG_AMERICAN_ENGLISH)
            {
                LoadResources(resources, eLang);
            }

            isInitialized = true;
        }

        /// <summary>
        /// Must follow InitializeUILanguage, because languageManagerCOM is null before it.
        /// </summary>
        public void UninitializeUILanguage()
        {
            languageManagerCOM.UnregisterNotificationClient(this);
            isInitialized = false;
        }

        /// <summary>
        /// Has no effect before InitializeUILanguage, since the COM object does not exist yet.
        /// </summary>
        public void SetNhLanguage(ENhLanguage lang)
        {
            if (null != languageManagerCOM)
            {
                languageManagerCOM.SetNhLanguage(lang);
            }
        }

        /// <summary>
        /// Language has changed. Method will be called from lower level's thread so the xaml resource
        /// in Application is changed, and LanguageChangedEvent raised, on the UI's thread
        /// </summary>
        /// <param name="eLanguage"></param>
        public void LanguageChanged(ENhLanguage eLanguage)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
            {
                // The previously selected language is removed, so English stays the base and keys
                // missing from the new translation fall back to English.
                resources.MergedDictionaries.Remove(selectedResources);
                selectedResources = null;
                if (eLanguage != ENhLanguage.NHLANG_AMERICAN_ENGLISH)
                {
                    LoadResources(resources, eLanguage);
                }

                if (LanguageChangedEvent != null)
                    LanguageChangedEvent(this, new EventArgs());
            }));
        }

        /// <summary>
        /// Load resources according to Language ID
        /// </summary>
        private void LoadResources(ResourceDictionary destResources, ENhLanguage eLang)
        {
            var resources = new ResourceDictionary();
            Language lang = new Language(eLang);
            string fileName = null;

            if (locType == LocalizationResourceType.LocalizationFileGenerated)
            {
                fileName = "Localization\\Localization." + lang.CodeName + ".xaml";
            }
            else if (locType == LocalizationResourceType.DefaultMVSLocalizationFiles)
            {
                fileName = "Localization\\" + lang.CodeName + "\\LocalizationDictionary." + lang.CodeName + ".xaml";
            }

            // Example: for French in the generated layout, the URI ends in
            // ";component/Localization\Localization.fr-fr.xaml" after this assembly's name.
            string path = "pack://application:,,,/" + typeof(Manager).Assembly.GetName().Name + ";component/" + fileName;
            Uri uri = new Uri(path);
            // A failure to load the dictionary is swallowed, so the text merged earlier stays in
            // effect.
            try
            {
                resources.Source = uri;
                destResources.MergedDictionaries.Add(resources);
                if (eLang != ENhLanguage.NHLANG_AMERICAN_ENGLISH)
                {
                    selectedResources = resources;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
