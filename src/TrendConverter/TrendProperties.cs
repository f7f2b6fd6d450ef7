using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Citect.TrendProperties
{
	/// <summary>
	/// The properties of one TREND record: each a name, a value and a required flag, in order
	/// </summary>
	public class Properties
	{
		// one property as the trend access library reads it (TrendProp in TrendAccess.c)
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct Prop
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string name;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string value;
			public int required;
		}

		private ArrayList props = new ArrayList();
		private IntPtr pointer = IntPtr.Zero;

		~Properties()
		{
			Marshal.FreeHGlobal(pointer);
		}

		public int ItemCount()
		{
			return props.Count;
		}

		public string ReadName(int index)
		{
			return ((Prop)props[index]).name;
		}

		public string ReadValue(int index)
		{
			return ((Prop)props[index]).value;
		}

		public bool ReadRequired(int index)
		{
			return ((Prop)props[index]).required != 0;
		}

		// the value of the named property, empty where the trend has none
		public string ReadValue(string name)
		{
			foreach (Prop prop in props)
			{
				if (prop.name.Equals(name))
					return prop.value;
			}
			return "";
		}

		// sets the property at index, past the last one it is added
		public void SetProp(int index, string name, string value, bool required)
		{
			Prop prop = new Prop();
			prop.name = name;
			prop.value = value;
			prop.required = required ? 1 : 0;
			if (index < props.Count)
				props[index] = prop;
			else
				props.Add(prop);
		}

		public string GetTrendName()
		{
			return ReadValue("NAME");
		}

		// the properties laid out in unmanaged memory for the trend access library, valid until the next call
		public IntPtr ThePointer()
		{
			int size = Marshal.SizeOf(typeof(Prop));
			Marshal.FreeHGlobal(pointer);
			pointer = Marshal.AllocHGlobal(size * Math.Max(1, props.Count));
			for (int index = 0; index < props.Count; index++)
				Marshal.StructureToPtr(props[index], pointer + index * size, false);
			return pointer;
		}
	}
}
