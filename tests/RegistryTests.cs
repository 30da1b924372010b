/*
 * Checks CRegistry's static calls against the real HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE hives,
 * so the tests need write access to both. Each test either seeds values through Microsoft.Win32
 * and reads them with CRegistry, or writes with CRegistry and reads back through Microsoft.Win32.
 * xUnit builds a new instance for every test, so each test gets a fresh key, and Dispose removes
 * it from both hives.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace PIE.Tests
{
    // Each test works in a key of its own in both hives and deletes it.
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// CRegistry's integer hive codes: both 0 and 1 reach the values seeded in LocalMachine,
        /// and 2 reaches CurrentUser.
        /// </summary>
        private const int LocalMachine64 = 0, LocalMachine32 = 1, CurrentUser = 2;
        private readonly string key = @"Software\PIE.Tests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // Passing false skips the exception when a test never created the key in that hive.
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Registry.LocalMachine.DeleteSubKeyTree(key, false);
        }

        [Fact]
        public void ReadRegistry_ReadsEachHive_AndGivesTheDefaultForAMissingOrEmptyValue()
        {
            using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(key))
            {
                machine.SetValue("Name", "machine");
                machine.SetValue("Empty", "");
            }
            using (RegistryKey user = Registry.CurrentUser.CreateSubKey(key))
                user.SetValue("Name", "user");

            Assert.Equal("machine", CRegistry.ReadRegistry(key, "Name", "default", LocalMachine64, false));
            // Code 1 returns the same value that was seeded through Registry.LocalMachine.
            Assert.Equal("machine", CRegistry.ReadRegistry(key, "Name", "default", LocalMachine32, false));
            Assert.Equal("user", CRegistry.ReadRegistry(key, "Name", "default", CurrentUser, false));
            Assert.Equal("default", CRegistry.ReadRegistry(key, "Missing", "default", LocalMachine64, false));
            // An empty stored string is treated like a missing value and yields the default.
            Assert.Equal("default", CRegistry.ReadRegistry(key, "Empty", "default", LocalMachine64, false));
            // A missing key yields the default rather than an exception.
            Assert.Equal("default", CRegistry.ReadRegistry(key + @"\Missing", "Name", "default", CurrentUser, false));
        }

        [Fact]
        public void ReadRegistry_WithRetries_WaitsForAValueWrittenLater()
        {
            // The value appears about 150 ms after the read starts, so only a read that retries
            // can see it.
            Thread writer = new Thread(() =>
            {
                Thread.Sleep(150);
                using (RegistryKey user = Registry.CurrentUser.CreateSubKey(key))
                    user.SetValue("Late", "written");
            });
            writer.Start();
            // The last argument, true, turns on the retries.
            Assert.Equal("written", CRegistry.ReadRegistry(key, "Late", "default", CurrentUser, true));
            writer.Join();
        }

        [Fact]
        public void KeyExistence_SubKeysAndValues_AreRead_AndNullWhereThereAreNone()
        {
            using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(key))
            {
                machine.CreateSubKey("child").Close();
                machine.SetValue("Name", "value");
            }

            Assert.True(CRegistry.DoesRegistryKeyExist(key, LocalMachine64));
            Assert.False(CRegistry.DoesRegistryKeyExist(key, CurrentUser));
            // ReadSubKeys and ReadValues take no hive code; these results come from the key seeded
            // under LocalMachine.
            Assert.Equal(new[] { "child" }, CRegistry.ReadSubKeys(key));
            Assert.Equal(new[] { "Name" }, CRegistry.ReadValues(key));
            // A key with no subkeys or values gives null, not an empty array, just as a missing
            // key does.
            Assert.Null(CRegistry.ReadSubKeys(key + @"\child"));
            Assert.Null(CRegistry.ReadValues(key + @"\child"));
            Assert.Null(CRegistry.ReadSubKeys(key + @"\Missing"));
            Assert.Null(CRegistry.ReadValues(key + @"\Missing"));
        }

        [Fact]
        public void WriteRegistry_WritesToTheHiveThatEachHkeyNames_AndConfirms()
        {
            Assert.True(CRegistry.WriteRegistry(key, "V64", "6.4", LocalMachine64));
            Assert.True(CRegistry.WriteRegistry(key, "V32", "3.2", LocalMachine32));
            Assert.True(CRegistry.WriteRegistry(key, "User", "user", CurrentUser));
            // A null value is stored as an empty string.
            Assert.True(CRegistry.WriteRegistry(key, "Null", null, CurrentUser));

            using (RegistryKey machine = Registry.LocalMachine.OpenSubKey(key))
            {
                Assert.Equal("6.4", machine.GetValue("V64"));
                Assert.Equal("3.2", machine.GetValue("V32"));
                // Each code writes only into its own hive, so no value crosses over.
                Assert.Null(machine.GetValue("User"));
            }
            using (RegistryKey user = Registry.CurrentUser.OpenSubKey(key))
            {
                Assert.Equal("user", user.GetValue("User"));
                Assert.Equal("", user.GetValue("Null"));
                Assert.Null(user.GetValue("V32"));
            }
        }

        [Fact]
        public void Deletes_RemoveValuesAndKeys_AndIgnoreWhatIsMissing()
        {
            using (RegistryKey machine = Registry.LocalMachine.CreateSubKey(key))
            {
                machine.SetValue("Name", "value");
                // The nested path creates Child and Grandchild together, so the delete below must
                // remove a key that has a subkey.
                machine.CreateSubKey(@"Child\Grandchild").Close();
            }
            Registry.CurrentUser.CreateSubKey(key).Close();

            CRegistry.DeleteValue(key, "Name");
            // Repeating each delete shows that a value or subkey already gone raises no error.
            CRegistry.DeleteValue(key, "Name");
            CRegistry.DeleteRegSubKey(key, "Child");
            CRegistry.DeleteRegSubKey(key, "Child");
            using (RegistryKey machine = Registry.LocalMachine.OpenSubKey(key))
            {
                Assert.Null(machine.GetValue("Name"));
                Assert.Empty(machine.GetSubKeyNames());
            }

            CRegistry.DeleteKey_LocalMachine(key);
            CRegistry.DeleteKey_CurrentUser(key);
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
            Assert.Null(Registry.CurrentUser.OpenSubKey(key));

            // Every delete below runs against a key that is already gone and must not throw.
            CRegistry.DeleteValue(key, "Name");
            CRegistry.DeleteKey_LocalMachine(key);
            CRegistry.DeleteKey_CurrentUser(key);
        }
    }
}
