/*
 * Declares a native value type to managed code, whose assignment is done by a native routine that
 * copies source into target through the two pointers.
 */
namespace std
{
	[global::Microsoft.VisualC.DebugInfoInPDB]
	[global::Microsoft.VisualC.MiscellaneousBits(64)]
	[global::System.Runtime.CompilerServices.NativeCppClass]
	internal unsafe struct NativeCell {
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void AssignFrom(NativeCell* target, NativeCell* source) {
			NativeMethods.AssignNativeCell(target, source);
		}
	}
}
