// Stand-in for the Obnenex settings COM server (ObnenexSettingsControlLib), which can't be had
// here. NSControlClass keeps its settings in memory; a setting that was never written reads false.
using System.Collections.Generic;

namespace ObnenexSettingsControlLib
{
    public enum EObnenexSetting
    {
        ENSCat_APO_Profile
    }

    public interface INSSetting
    {
        void GetBoolSetting(out bool value);
    }

    public interface INSStore
    {
        void OpenSetting(EObnenexSetting eSetting, out INSSetting nsSetting);
    }

    public interface INSControl
    {
        void OpenStore(out INSStore nsStore);
    }

    public class NSControlClass : INSControl
    {
        private readonly NSStore _store = new NSStore();

        public void OpenStore(out INSStore nsStore)
        {
            nsStore = _store;
        }

        private class NSStore : INSStore
        {
            private readonly Dictionary<EObnenexSetting, NSSetting> _settings = new Dictionary<EObnenexSetting, NSSetting>();

            public void OpenSetting(EObnenexSetting eSetting, out INSSetting nsSetting)
            {
                NSSetting setting;
                if (!_settings.TryGetValue(eSetting, out setting))
                {
                    setting = new NSSetting();
                    _settings[eSetting] = setting;
                }
                nsSetting = setting;
            }
        }

        private class NSSetting : INSSetting
        {
            private bool _value = false;

            public void GetBoolSetting(out bool value)
            {
                value = _value;
            }
        }
    }
}
