// Stand-in for the profile COM server (SonicMapperProfileCOMDllLib), which can't be had here.
// The settings COM object makes one settings control on Initialize and hands it out; the two
// profile objects keep the control that they are given.
using ObnenexSettingsControlLib;

namespace SonicMapperProfileCOMDllLib
{
    public interface SonicMapperObnenexSettingsCOM
    {
        void Initialize();
        void GetNSInstance(ref object nsInstance);
        void Uninitialize();
    }

    public class SonicMapperObnenexSettingsCOMClass : SonicMapperObnenexSettingsCOM
    {
        private INSControl _nsControl = null;

        public void Initialize()
        {
            _nsControl = new NSControlClass();
        }

        public void GetNSInstance(ref object nsInstance)
        {
            nsInstance = _nsControl;
        }

        public void Uninitialize()
        {
            _nsControl = null;
        }
    }

    public interface SonicMapperEnhancerProfileCOM
    {
        void SetNSInstance(object nsInstance);
    }

    public interface SonicMapperApplicationProfileCOM
    {
        void SetNSInstance(object nsInstance);
    }

    public class SonicMapperEnhancerProfileCOMClass : SonicMapperEnhancerProfileCOM
    {
        public object NSInstance { get; private set; }

        public void SetNSInstance(object nsInstance)
        {
            NSInstance = nsInstance;
        }
    }

    public class SonicMapperApplicationProfileCOMClass : SonicMapperApplicationProfileCOM
    {
        public object NSInstance { get; private set; }

        public void SetNSInstance(object nsInstance)
        {
            NSInstance = nsInstance;
        }
    }
}
