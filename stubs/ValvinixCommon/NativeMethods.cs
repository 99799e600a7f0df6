// STAND-IN for the server's native platform library (ValvinixCommon, C++), which ZenleNia wraps.
// That library drives the media server's hardware (displays, USB, processes); it can't be had
// here, so this plain C# replacement keeps the native objects in unmanaged memory with the sizes
// the wrappers allocate, and holds the display modes of one machine in memory. It is compiled
// into the ZenleNia assembly, since it reaches ZenleNia's internal std types.
using System;
using System.Runtime.InteropServices;

namespace ValvinixCommon
{
	/// <summary>A display mode (24 bytes, as ZenleNia allocates it).</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	public struct DisplayParameters
	{
		public uint DisplayFrequency;
		public uint BitsPerPixel;
		public uint PixelsWidth;
		public uint PixelsHeight;
		public int XCoordinate;
		public int YCoordinate;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct DisplayDevice
	{
		public int Position;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct DisplaySettings
	{
		public int DisplayCount;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct Process
	{
		public int ProcessId;
	}

	[StructLayout(LayoutKind.Sequential, Size = 132)]
	public struct Platform
	{
		public int ProductType;
	}

	public static class USBManager
	{
		/// <summary>The stand-in machine has no USB devices to eject.</summary>
		public static void ejectUSBDevices()
		{
		}
	}
}

internal static unsafe class NativeMethods
{
	// The displays of the stand-in machine: the current mode of each, then the modes each offers.
	// Position 1 is the primary display, 2 the secondary.
	private static readonly uint[][] currentModes = { new uint[] { 1920, 1080, 60, 32 }, new uint[] { 1280, 720, 60, 32 } };
	private static readonly uint[][][] availableModes = {
		new uint[][] { new uint[] { 1920, 1080, 60, 32 }, new uint[] { 1280, 720, 60, 32 }, new uint[] { 1024, 768, 60, 32 } },
		new uint[][] { new uint[] { 1280, 720, 60, 32 }, new uint[] { 1024, 768, 60, 32 } } };

	public static void* OperatorNew(uint size)
	{
		IntPtr memory = Marshal.AllocHGlobal((int)size);
		byte* bytes = (byte*)memory;
		for (uint i = 0; i < size; i++)
			bytes[i] = 0;
		return (void*)memory;
	}

	public static void OperatorDelete(void* memory)
	{
		if (memory != null)
			Marshal.FreeHGlobal((IntPtr)memory);
	}

	public static ValvinixCommon.DisplayParameters* ConstructDisplayParameters(ValvinixCommon.DisplayParameters* target)
	{
		*target = new ValvinixCommon.DisplayParameters();
		return target;
	}

	public static void DestroyDisplayParameters(ValvinixCommon.DisplayParameters* target)
	{
	}

	public static uint GetDisplayFrequency(ValvinixCommon.DisplayParameters* target) { return target->DisplayFrequency; }
	public static void SetDisplayFrequency(ValvinixCommon.DisplayParameters* target, uint value) { target->DisplayFrequency = value; }
	public static uint GetBitsPerPixel(ValvinixCommon.DisplayParameters* target) { return target->BitsPerPixel; }
	public static void SetBitsPerPixel(ValvinixCommon.DisplayParameters* target, uint value) { target->BitsPerPixel = value; }
	public static uint GetPixelsWidth(ValvinixCommon.DisplayParameters* target) { return target->PixelsWidth; }
	public static void SetPixelsWidth(ValvinixCommon.DisplayParameters* target, uint value) { target->PixelsWidth = value; }
	public static uint GetPixelsHeight(ValvinixCommon.DisplayParameters* target) { return target->PixelsHeight; }
	public static void SetPixelsHeight(ValvinixCommon.DisplayParameters* target, uint value) { target->PixelsHeight = value; }
	public static int GetXCoordinate(ValvinixCommon.DisplayParameters* target) { return target->XCoordinate; }
	public static void SetXCoordinate(ValvinixCommon.DisplayParameters* target, int value) { target->XCoordinate = value; }
	public static int GetYCoordinate(ValvinixCommon.DisplayParameters* target) { return target->YCoordinate; }
	public static void SetYCoordinate(ValvinixCommon.DisplayParameters* target, int value) { target->YCoordinate = value; }

	public static ValvinixCommon.DisplaySettings* ConstructDisplaySettings(ValvinixCommon.DisplaySettings* target)
	{
		target->DisplayCount = currentModes.Length;
		return target;
	}

	public static void DestroyDisplaySettings(ValvinixCommon.DisplaySettings* target)
	{
	}

	public static void DestroyDisplayDevice(ValvinixCommon.DisplayDevice* target)
	{
	}

	/// <summary>Copies the current mode of the display at the position (1 or 2) into target.</summary>
	public static void GetDisplayParameters(ValvinixCommon.DisplaySettings* settings, int position, ValvinixCommon.DisplayParameters* target)
	{
		SetMode(target, currentModes[position - 1], position);
	}

	public static uint GetAvailableDisplayParametersCount(ValvinixCommon.DisplaySettings* settings, int position)
	{
		return (uint)availableModes[position - 1].Length;
	}

	public static void GetAvailableDisplayParameters(ValvinixCommon.DisplaySettings* settings, int position, uint index, ValvinixCommon.DisplayParameters* target)
	{
		SetMode(target, availableModes[position - 1][index], position);
	}

	private static void SetMode(ValvinixCommon.DisplayParameters* target, uint[] mode, int position)
	{
		target->PixelsWidth = mode[0];
		target->PixelsHeight = mode[1];
		target->DisplayFrequency = mode[2];
		target->BitsPerPixel = mode[3];
		// The secondary display sits to the right of the primary one.
		target->XCoordinate = position == 1 ? 0 : (int)currentModes[0][0];
		target->YCoordinate = 0;
	}

	public static ValvinixCommon.Process* ConstructProcess(ValvinixCommon.Process* target)
	{
		target->ProcessId = 0;
		return target;
	}

	public static void DestroyProcess(ValvinixCommon.Process* target)
	{
	}

	/// <summary>
	/// Starting a process as another user is a sign-in, which this stand-in always refuses.
	/// </summary>
	public static bool StartProcessAsUser(ValvinixCommon.Process* target, string exe, string commandLine, string user, string domain, string password)
	{
		return false;
	}

	public static ValvinixCommon.Platform* ConstructPlatform(ValvinixCommon.Platform* target)
	{
		// The stand-in is a DL2 media server.
		target->ProductType = 1;
		return target;
	}

	public static void DestroyPlatform(ValvinixCommon.Platform* target)
	{
	}

	public static int GetValvinixProductType(ValvinixCommon.Platform* target)
	{
		return target->ProductType;
	}

	public static void AssignNativeCell(std.NativeCell* target, std.NativeCell* source)
	{
		*target = *source;
	}

	public static void AssignNativeBuffer(std.NativeBuffer* target, std.NativeBuffer* source)
	{
		*target = *source;
	}

	/// <summary>Empties the 28-byte buffer.</summary>
	public static void TidyNativeBuffer(std.NativeBuffer* target, bool built, uint newSize)
	{
		byte* bytes = (byte*)target;
		for (int i = 0; i < 28; i++)
			bytes[i] = 0;
	}
}
