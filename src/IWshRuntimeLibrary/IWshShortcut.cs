using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace IWshRuntimeLibrary
{
	/// <summary>
	/// COM interop view of the Windows Script Host shortcut object; the DispId values must match
	/// the type library or late-bound calls reach the wrong member. Members keep the type
	/// library's order, with _VtblGap placeholders for those left out, so that calls through the
	/// vtable reach the right slot.
	/// </summary>
	[ComImport]
	[Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
	[DefaultMember("FullName")]
	[TypeIdentifier]
	public interface IWshShortcut
	{
		/// <summary>
		/// DispId 0 is the default member, matching the DefaultMember attribute on the interface.
		/// </summary>
		[DispId(0)]
		string FullName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(1000)]
		string Arguments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1000)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1000)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}
		// Description, Hotkey, IconLocation and the write-only RelativePath: 7 slots.
		void _VtblGap1_7();

		[DispId(1005)]
		string TargetPath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1005)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1005)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}
		/// <summary>
		/// Takes the numeric window show state the shell uses when launching the shortcut target.
		/// </summary>
		[DispId(1006)]
		int WindowStyle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1006)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1006)]
			[param: In]
			set;
		}
		[DispId(1007)]
		string WorkingDirectory
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1007)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1007)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}
		// Load: 1 slot.
		void _VtblGap2_1();

		/// <summary>
		/// Property changes stay in memory until Save writes the shortcut file.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2001)]
		void Save();
	}
}
