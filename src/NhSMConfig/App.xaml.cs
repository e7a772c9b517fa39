using System;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace NhSMConfig
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private static string logFileName = "app.log";
        public static string tempFolderPath =Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\nhBriveriaROG711.1.17"; 
        /// <summary>
        /// Created when the App type is initialized, before App_Startup runs.
        /// </summary>
        public static SonicMapperProfileCOMDllLib.SonicMapperObnenexSettingsCOM sonicMapperNSCOM = new SonicMapperProfileCOMDllLib.SonicMapperObnenexSettingsCOMClass();
        private LanguageManager.Manager appLanguageManager = null;
        private System.Threading.Mutex srMutex = null;
        
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // Setting the window application id
            Win32Helpers.Shell.SetCurrentProcessExplicitAppUserModelID("ObroDorcomputer.Inc.nhBriveriaROG71.SonicRadar");

            string folderPath = tempFolderPath;
            // Until this line runs, LogToFile writes app.log relative to the working directory.
            // logFileName is static, so a second run of this line would add the folder prefix
            // twice.
            logFileName = folderPath + "/" + logFileName; //first concat the folder
            if (!Directory.Exists(folderPath)) //first create the folder if it doesnt exist
            {
                Directory.CreateDirectory(folderPath);
            }

            appLanguageManager = new LanguageManager.Manager(LanguageManager.Manager.LocalizationResourceType.LocalizationFileGenerated);
            appLanguageManager.InitializeUILanguage(this.Resources);
                                    
            // The single-instance check is skipped only when the sole argument is exactly
            // "/restart", as passed by the restart branch below. The previous process may still
            // hold the mutex at that point.
            if ((e.Args == null) || (e.Args.Count() != 1) || (e.Args[0].Equals("/restart") == false))
            {
                if (IsAlreadyRunning())
                {
                    // Shutdown is only queued, so the rest of startup is skipped here, and the
                    // language client, registered above, is unregistered now.
                    appLanguageManager.UninitializeUILanguage();
                    Application.Current.Shutdown();
                    return;
                }
            }

            // register a event to track the shut down status of NS control
            this.Dispatcher.ShutdownStarted += new System.EventHandler(Dispatcher_ShutdownStarted);
            
            // Initialize must come before GetNSInstance. The same control instance is then handed
            // to both profile COM objects and kept in NSControlStore.
            sonicMapperNSCOM.Initialize();

            object nsctrl = null;
            sonicMapperNSCOM.GetNSInstance(ref nsctrl);            
            NSControlStore._nsCtrl = (ObnenexSettingsControlLib.INSControl)nsctrl;

            SonicMapperProfileCOMDllLib.SonicMapperEnhancerProfileCOM sonicMapperEnhancerProfileCOM = new SonicMapperProfileCOMDllLib.SonicMapperEnhancerProfileCOMClass();
            sonicMapperEnhancerProfileCOM.SetNSInstance(NSControlStore._nsCtrl);

            SonicMapperProfileCOMDllLib.SonicMapperApplicationProfileCOM sonicMapperApplicationProfileCOM = new SonicMapperProfileCOMDllLib.SonicMapperApplicationProfileCOMClass();
            sonicMapperApplicationProfileCOM.SetNSInstance(NSControlStore._nsCtrl);
            
            try
            {
                // This read only serves as a probe, and its value is discarded. Any exception from
                // the chain is taken to mean the settings service is not installed.
                bool bConfigExist = false;
                ObnenexSettingsControlLib.INSStore nsStore;
                ObnenexSettingsWPFControls.ObnenexSettingsControl.s_ObnenexSettings.OpenStore(out nsStore);
                ObnenexSettingsControlLib.INSSetting nsSetting;
                nsStore.OpenSetting(ObnenexSettingsControlLib.EObnenexSetting.ENSCat_APO_Profile, out nsSetting);
                nsSetting.GetBoolSetting(out bConfigExist);
            }
            catch
            {
                App.LogToFile("ObnenexSettings is not installed.");
                Application.Current.Shutdown();
            }

            ThemeLoader.LoadAssociatedTheme(this.Resources);
        }

        /// <summary>
        /// Also runs for shutdowns requested during startup, when appLanguageManager or srMutex may
        /// still be null, hence the checks.
        /// </summary>
        void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            sonicMapperNSCOM.Uninitialize();

            if (null != appLanguageManager)
            {
                appLanguageManager.UninitializeUILanguage();
            }

            if (null != srMutex)
            {
                srMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// IsAlreadyRunning function
        /// </summary>
        /// <returns></returns>
        private bool IsAlreadyRunning()
        {
            // A fixed name shared by every instance. Because initiallyOwned is true, this thread
            // owns the mutex only when newMutex comes back true.
            string mutexName = "SonicRadar-nhBriveriaROG71";
            bool newMutex;
            srMutex = new System.Threading.Mutex(true, mutexName, out newMutex);

            // A handle to a mutex that another process owns is dropped, so shutdown does not try
            // to release it.
            if (newMutex == false)
                srMutex = null;

            return newMutex == false;
        }

        /// <summary>
        /// Appends one timestamped line per call, opening and closing the file each time. Every I/O
        /// error is swallowed, so logging never throws.
        /// </summary>
        public static void LogToFile(string textToLog)
        {
            try
            {
                using (StreamWriter logWriter = File.AppendText(logFileName))
                {
                    string sLine = String.Format("{0} : {1}", DateTime.Now, textToLog);
                    logWriter.WriteLine(sLine);
                }
            }
            catch
            {
            }
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogToFile(e.Exception.Message);
            
            // If the application is launched during COM is re-registering(usually occur when the user update the client, the install shield re-register COM to 
            // enable the new function, by the time the old GUI is catching new COM), the app would catch a exception. If the exception is COM Server failed error
            // restart the application to launch the new version.
            if (e.Exception.GetType() == typeof(System.Runtime.InteropServices.COMException))
            {
                // The type test is exact, so exceptions derived from COMException take no restart.
                COMException comException = (COMException)e.Exception;
                // The signed Int32 form of the HRESULT noted beside it, as ErrorCode reports it:
                // 0x88980406 minus 2^32 gives -2003303418.
                int SERVER_START_FAILED = -2003303418;    // HRESULT Hex 0x88980406
                if (comException.ErrorCode == SERVER_START_FAILED)
                {
                    // Relaunches the same executable with "/restart", so the new process skips the
                    // single-instance check while this one is shutting down.
                    System.Diagnostics.Process.Start(Application.ResourceAssembly.Location, "/restart");
                    Application.Current.Shutdown();
                }
            }
            // Every dispatcher exception is marked handled, so after logging the app keeps running
            // unless the restart branch shut it down.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Holds the control instance obtained in App_Startup; it is null until then.
    /// </summary>
    public static class NSControlStore
    {
        public static ObnenexSettingsControlLib.INSControl _nsCtrl;
    }
}
