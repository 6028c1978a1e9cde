// Stand-in for OpenNETCF.Win32's registry classes (Windows CE registry): only the members the
// program calls, each handed on to Mono's Microsoft.Win32 registry.
using System;

namespace OpenNETCF.Win32
{
	public sealed class Registry
	{
		public static readonly RegistryKey LocalMachine = new RegistryKey(Microsoft.Win32.Registry.LocalMachine);
	}

	public sealed class RegistryKey : IDisposable
	{
		private readonly Microsoft.Win32.RegistryKey key;

		internal RegistryKey(Microsoft.Win32.RegistryKey key)
		{
			this.key = key;
		}

		public int ValueCount
		{
			get { return key.ValueCount; }
		}

		public RegistryKey CreateSubKey(string subkey)
		{
			return new RegistryKey(key.CreateSubKey(subkey));
		}

		public void DeleteSubKeyTree(string subkey)
		{
			key.DeleteSubKeyTree(subkey);
		}

		public object GetValue(string name)
		{
			return key.GetValue(name);
		}

		public void SetValue(string name, object value)
		{
			key.SetValue(name, value);
		}

		public void DeleteValue(string name)
		{
			key.DeleteValue(name);
		}

		public void Close()
		{
			key.Close();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
