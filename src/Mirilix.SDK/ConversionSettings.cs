using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Mirilix.SDK
{
    /// <summary>
    /// The plug-in's shared conversion settings. They are read from a key of the current user's
    /// registry when created; changes are kept in memory until Update writes them to that key,
    /// and Restore discards them.
    /// </summary>
    public class ConversionSettings
    {
        public const string IMAGE_RESOLUTION_LIST = "ImageResolutionList";

        #region Data Members
        private readonly string m_sRegistryKey;
        private readonly Dictionary<string, object> m_oValues = new Dictionary<string, object>();
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the settings stored under sRegistryKey, a path below HKEY_CURRENT_USER.
        /// </summary>
        public ConversionSettings(string sRegistryKey)
        {
            m_sRegistryKey = sRegistryKey;
            Restore();
        }
        #endregion

        /// <summary>
        /// The stored object, or null when nothing is stored. Without a stored resolution list the
        /// default list is returned; its last entry is "[Default]".
        /// </summary>
        public object Get(string sKey)
        {
            object oValue;
            if (m_oValues.TryGetValue(sKey, out oValue))
            {
                return oValue;
            }
            if (sKey == IMAGE_RESOLUTION_LIST)
            {
                return new List<string> { "72", "150", "300", "600", "1200", "[Default]" };
            }
            return null;
        }

        public string GetString(string sKey)
        {
            return Get(sKey) as string;
        }

        public bool GetBool(string sKey)
        {
            bool bValue;
            return bool.TryParse(GetString(sKey), out bValue) && bValue;
        }

        public int GetInt(string sKey)
        {
            int iValue;
            return int.TryParse(GetString(sKey), out iValue) ? iValue : 0;
        }

        /// <summary>
        /// Stores the string form of oValue under sKey until Update or Restore.
        /// </summary>
        public void SetString(string sKey, object oValue)
        {
            m_oValues[sKey] = Convert.ToString(oValue);
        }

        /// <summary>
        /// Writes the current values to the registry, so they are read the next time.
        /// </summary>
        public void Update()
        {
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(m_sRegistryKey))
            {
                foreach (KeyValuePair<string, object> oEntry in m_oValues)
                {
                    oKey.SetValue(oEntry.Key, oEntry.Value);
                }
            }
        }

        /// <summary>
        /// Discards every change since the last Update by reading the stored values again.
        /// </summary>
        public void Restore()
        {
            m_oValues.Clear();
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(m_sRegistryKey))
            {
                if (oKey != null)
                {
                    foreach (string sName in oKey.GetValueNames())
                    {
                        m_oValues[sName] = oKey.GetValue(sName);
                    }
                }
            }
        }
    }
}
