/*
 * Keeps all settings in one shared SettingValues object, read with ReadSetting from the data
 * folder, and exposes its fields as properties. Each setter changes that object in place, then
 * NotifyChange writes the whole object back under the CurrentVersion key and raises ChangeSetting.
 * Start-at-logon is handled on its own, by adding or removing a value under the current user's Run
 * registry key. Instance creates the manager on first access and hands the same one out after
 * that.
 */
using System;
using Microsoft.Win32;
using Common.Settings;

namespace MelvoNix.Settings
{
    public partial class SettingManager : XmlSettingManager
    {
        #region SingleTone

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static SettingManager _instance;

        private const string KeyCurrentVersion = "CurrentVersion";

        private readonly object _syncRoot = new object();

        /// <summary>
        /// The current user's programs started at logon.
        /// </summary>
        private readonly RegistryKey _runKey;

        /// <summary>
        /// Backs every property below, so the getters need it to be non-null after loading.
        /// </summary>
        private readonly SettingValues _currentVersion;

        /// <summary>
        /// Reads the stored settings from the data folder, or starts from the defaults.
        /// </summary>
        public SettingManager() : base(PathCheck.PathData)
        {
            // CreateSubKey opens the key for writing and creates it if absent, so SetValue and
            // DeleteValue in AutoloadSet can use it later.
            _runKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            _currentVersion = ReadSetting<SettingValues>(KeyCurrentVersion);
        }

        public event EventHandler<EventArgs> ChangeSetting;

        public static SettingManager Instance
        {
            get { return _instance ?? (_instance = new SettingManager()); }
        }

        /// <summary>
        /// The handler list is copied to temp first, so a handler removed between the null check
        /// and the call can't cause a null invocation. Handlers run after the write has finished,
        /// outside the lock.
        /// </summary>
        private void NotifyChange()
        {
            lock (_syncRoot)
            {                    
                WriteSetting(KeyCurrentVersion, _currentVersion);
            }
            EventHandler<EventArgs> temp = ChangeSetting;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }

        #endregion SingleTone

        #region AutoLoad

        /// <summary>
        /// Only checks that the value exists; the path it holds is not compared with the current
        /// application folder.
        /// </summary>
        public bool AutoloadCheck()
        {
            if (_runKey.GetValue("MelvoNixSetup") == null) return false;

            return true;
        }

        /// <summary>
        /// For example, with PathApp "D:\Tools" the stored value is "D:\Tools\Setup.exe".
        /// DeleteValue with false does not throw when the value is already missing, so turning
        /// autoload off twice is harmless.
        /// </summary>
        public void AutoloadSet(bool value)
        {
            string RegValue = "";

            RegValue = string.Format("{0}\\Setup.exe", PathCheck.PathApp);

            if (value)
            {
                _runKey.SetValue("MelvoNixSetup", RegValue);
            }
            else
            {
                _runKey.DeleteValue("MelvoNixSetup", false);
            }
        }

        #endregion

        #region Basic
        public bool WindowToTop
        {
            get { return _currentVersion.WindowToTop; }
            // Every setter writes and notifies, even when the value is unchanged. Setting three
            // properties therefore writes three times and raises ChangeSetting three times.
            set { _currentVersion.WindowToTop = value; NotifyChange(); }
        }
        public bool PushUnWork
        {
            get { return _currentVersion.PushUnWork; }
            set { _currentVersion.PushUnWork = value; NotifyChange(); }
        }
        #endregion Basic

        #region Message

        public bool AutoSend
        {
            get { return _currentVersion.AutoSend; }
            set { _currentVersion.AutoSend = value; NotifyChange(); }
        }

        public int AutoSendTimeout
        {
            get { return _currentVersion.AutoSendTimeout; }
            set { _currentVersion.AutoSendTimeout = value; NotifyChange(); }
        }

        public string CodeHandAlarm
        {
            get { return _currentVersion.CodeHandAlarm; }
            set { _currentVersion.CodeHandAlarm = value; NotifyChange(); }
        }


        public string CodeHandAlarmButton
        {
            get { return _currentVersion.CodeHandAlarmButton; }
            set { _currentVersion.CodeHandAlarmButton = value; NotifyChange(); }
        }

        public string CodeHandAlarmFire
        {
            get { return _currentVersion.CodeHandAlarmFire; }
            set { _currentVersion.CodeHandAlarmFire = value; NotifyChange(); }
        }


        /// <summary>
        /// Has no setter, so it reflects whatever was loaded into the stored values.
        /// </summary>
        public string CodeEventReceive
        {
            get { return _currentVersion.CodeEventReceive; }
        }

        public string CodeEventCancle
        {
            get { return _currentVersion.CodeEventCancle; }
        }
        #endregion

        #region ServerOption

        public string Kobra8Server
        {
            get { return _currentVersion.Kobra8Server; }
            set { _currentVersion.Kobra8Server = value; NotifyChange(); }
        }

        public string Kobra8Pud
        {
            get { return _currentVersion.Kobra8Pud; }
            set { _currentVersion.Kobra8Pud = value; NotifyChange(); }
        }

        public string SurgardMain
        {
            get { return _currentVersion.SurgardMain; }
            set { _currentVersion.SurgardMain = value; NotifyChange(); }
        }

        /// <summary>
        /// The port is kept apart from its address in SurgardMain, and each is written on its own
        /// set.
        /// </summary>
        public int SurgardMainPort
        {
            get { return _currentVersion.SurgardMainPort; }
            set { _currentVersion.SurgardMainPort = value; NotifyChange(); }
        }

        public string SurgardDouble
        {
            get { return _currentVersion.SurgardDouble; }
            set { _currentVersion.SurgardDouble = value; NotifyChange(); }
        }

        /// <summary>
        /// Follows the same pattern as the main Surgard pair. The address and the port are
        /// persisted separately.
        /// </summary>
        public int SurgardDoublePort
        {
            get { return _currentVersion.SurgardDoublePort; }
            set { _currentVersion.SurgardDoublePort = value; NotifyChange(); }
        }

        #endregion ServerOption
    }
}
