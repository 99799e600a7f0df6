/*
 * Declares native value types that managed code handles only through pointers. NativeBuffer has a
 * fixed 28-byte sequential layout, is copied by a native assign routine and is set up by a native
 * tidy call. NativeRecord, NativeSlot and NativeMarker each declare an AssignFrom whose body is
 * empty, so calling it leaves the target unchanged.
 */
using System.Runtime.InteropServices;

namespace std
{
	[global::Microsoft.VisualC.MiscellaneousBits(64)]
	[global::System.Runtime.CompilerServices.UnsafeValueType]
	[global::Microsoft.VisualC.DebugInfoInPDB]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal unsafe struct NativeBuffer {
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void AssignFrom(NativeBuffer* target, NativeBuffer* source) {
			NativeMethods.AssignNativeBuffer(target, source);
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void Initialize(NativeBuffer* target) {
			NativeMethods.TidyNativeBuffer(target, true, 0u);
		}
	}

	[global::Microsoft.VisualC.DebugInfoInPDB]
	[global::Microsoft.VisualC.MiscellaneousBits(64)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal unsafe struct NativeRecord {
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void AssignFrom(NativeRecord* target, NativeRecord* source) {
		}
	}

	[global::Microsoft.VisualC.DebugInfoInPDB]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	[global::Microsoft.VisualC.MiscellaneousBits(64)]
	internal unsafe struct NativeSlot {
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void AssignFrom(NativeSlot* target, NativeSlot* source) {
		}
	}

	[global::System.Runtime.CompilerServices.NativeCppClass]
	[global::Microsoft.VisualC.MiscellaneousBits(64)]
	[global::Microsoft.VisualC.DebugInfoInPDB]
	internal unsafe struct NativeMarker {
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void AssignFrom(NativeMarker* target, NativeMarker* source) {
		}
	}
}
