using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace A
{
    /// <summary>
    /// The program is portable when it does not run from the system's program folder.
    /// </summary>
    public static class PortabilityUtil
    {
        public static bool IsPortable()
        {
            string programs = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            return programs.Length == 0 || !Application.StartupPath.StartsWith(programs, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// The names of the program's built-in audio workspace layouts.
    /// </summary>
    public static class ScriptVOXWorkspace
    {
        public static class Stereo
        {
            public const string StandardLayoutMonoLeftKeyName = "Standard layout (mono, left)";
            public const string VirtualSpeakerDefaultKeyName = "Default speaker";
        }
    }

    /// <summary>A named settings entry.</summary>
    public class KeyNameKeyValBase
    {
        private readonly string keyname;

        public KeyNameKeyValBase(string keyname)
        {
            this.keyname = keyname;
        }

        public string Keyname
        {
            get { return keyname; }
        }
    }

    /// <summary>A workspace layout entry.</summary>
    public sealed class WorkspaceSettingsKeyVal : KeyNameKeyValBase
    {
        public WorkspaceSettingsKeyVal(string keyname)
            : base(keyname)
        {
        }
    }

    /// <summary>
    /// The installed workspace layouts and speaker settings: the built-in ones.
    /// </summary>
    public static class ConfigManager
    {
        public static List<WorkspaceSettingsKeyVal> GetWorkspaceSettingsList()
        {
            return new List<WorkspaceSettingsKeyVal> { new WorkspaceSettingsKeyVal(ScriptVOXWorkspace.Stereo.StandardLayoutMonoLeftKeyName) };
        }

        public static List<KeyNameKeyValBase> GetSpeakerSettingsList()
        {
            return new List<KeyNameKeyValBase> { new KeyNameKeyValBase(ScriptVOXWorkspace.Stereo.VirtualSpeakerDefaultKeyName) };
        }
    }

    public static class MiscFuncs
    {
        /// <summary>
        /// The values under the program's key in HKEY_LOCAL_MACHINE\SOFTWARE (company, then product);
        /// none when the key is absent. A failure to read is shown.
        /// </summary>
        public static List<NamValPair> GetHKLMKeyData(IWin32Window owner)
        {
            List<NamValPair> values = new List<NamValPair>();
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + Application.CompanyName + @"\" + Application.ProductName))
                {
                    if (key != null)
                    {
                        foreach (string name in key.GetValueNames())
                        {
                            values.Add(new NamValPair { Name = name, Value = Convert.ToString(key.GetValue(name)) });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message);
            }
            return values;
        }
    }
}
