// Stand-in for the Unity engine: SystemInfo.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string s_DeviceUniqueIdentifier;

        // This machine's id: MD5 of /etc/machine-id, else of the machine name; 32 lowercase hex chars.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceUniqueIdentifier == null)
                {
                    string source = null;
                    try
                    {
                        if (File.Exists("/etc/machine-id"))
                            source = File.ReadAllText("/etc/machine-id").Trim();
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    if (string.IsNullOrEmpty(source))
                        source = Environment.MachineName;
                    s_DeviceUniqueIdentifier = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(source)));
                }
                return s_DeviceUniqueIdentifier;
            }
        }
    }
}
