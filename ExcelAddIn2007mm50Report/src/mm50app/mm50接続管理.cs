/*
 * Keeps a per-user registry list of server names, each a named value set to "1", with the key's
 * unnamed default value holding the selected server. doLoad copies the list into the dictionary,
 * and doAdd both registers and selects a server.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace mm50app
{
    internal class mm50接続管理
    {
        private const string path = @"Software\株式会社ウェルクル\mm50\Server";
        private Dictionary<string, string> diServers = new Dictionary<string, string>();

        internal void doLoad()
        {
            // CreateSubKey opens the key, or creates it if absent, so a first run loads an empty
            // list.
            var cukey = Registry.CurrentUser.CreateSubKey(path);
            foreach (var skname in cukey.GetValueNames())
            {
                // Skipping the unnamed default value keeps the selected-server entry out of the
                // list.
                if (skname != "")
                {
                    diServers[skname] = cukey.GetValue(skname).ToString();
                }
            }
            cukey.Close();
        }
        internal void doAdd(string serverName)
        {
            var cukey = Registry.CurrentUser.CreateSubKey(path);
            if (!diServers.Keys.Contains(serverName))
            {
                cukey.SetValue(serverName, "1");
            }
            diServers[serverName] = "1";
            cukey.SetValue("", serverName);
            cukey.Close();
        }
        internal Dictionary<string, string> Servers { get { return diServers; } }
        internal string SelectedServer
        {
            get
            {
                var cukey = Registry.CurrentUser.CreateSubKey(path);
                var v = cukey.GetValue("");
                cukey.Close();
                // Returns "" until some server has been selected.
                return v == null ? "" : v.ToString();
            }
            set
            {
                var cukey = Registry.CurrentUser.CreateSubKey(path);
                cukey.SetValue("", value);
                cukey.Close();
            }
        }
    }
}
