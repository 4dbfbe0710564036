/*
 * Reads, creates and deletes named values under one subkey of either the local-machine or
 * current-user registry hive. Each call opens the subkey itself and closes it with using, so no
 * handle is kept between calls.
 */
using System;
using Microsoft.Win32;

namespace belnelix.Helper
{
    /// <summary>
    /// Reads and writes string values under one registry key.
    /// </summary>
    public class RegisterHelper : IDisposable
    {
        public enum RegDomain
        {
            LocalMachine,
            CurrentUser,
        }

        private readonly string subKey;
        private readonly RegistryKey root;

        public RegisterHelper(string subKey, RegDomain domain)
        {
            this.subKey = subKey;
            // Any domain other than LocalMachine falls back to CurrentUser.
            root = domain == RegDomain.LocalMachine ? Registry.LocalMachine : Registry.CurrentUser;
        }

        /// <summary>
        /// The value, or null when the key or the value is absent.
        /// </summary>
        public object ReadRegeditKey(string name)
        {
            using (var key = root.OpenSubKey(subKey))
            {
                return key?.GetValue(name);
            }
        }

        public void WriteRegeditKey(string name, string value)
        {
            // CreateSubKey makes the subkey if it is missing and opens it writable, so writes
            // succeed on a fresh key.
            using (var key = root.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
        }

        public void DeleteRegeditKey(string name)
        {
            // Opened writable so DeleteValue is allowed. A missing subkey skips the call, and
            // false keeps a missing value from throwing.
            using (var key = root.OpenSubKey(subKey, true))
            {
                key?.DeleteValue(name, false);
            }
        }

        public void Dispose()
        {
        }
    }
}
