// Stand-in for UnityEngine.SystemInfo: a device id derived from the machine name, the same on every run.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }
}
