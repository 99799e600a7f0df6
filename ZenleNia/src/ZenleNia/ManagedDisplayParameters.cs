/*
 * Wraps one natively allocated display-mode object that holds width, height, frequency, bits per
 * pixel and an X/Y position. Each instance owns its native pointer: a constructor allocates and
 * builds it, the getters and setters forward through it to native accessors, and Dispose destroys
 * and frees it. ManagedDisplaySettings creates empty instances and lets native code fill them
 * through NativeParameters.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenleNia
{
	public unsafe partial class ManagedDisplayParameters : IDisposable
	{
		private ValvinixCommon.DisplayParameters* m_dpParameters;
		
		public ManagedDisplayParameters(string strParameters)
		{
			fromString(strParameters);
		}
		
		public ManagedDisplayParameters()
		{
			// Raw memory is obtained first and the object is then built inside it; if construction
			// throws, the finally frees that memory because constructed is still false, and
			// m_dpParameters stays null.
			ValvinixCommon.DisplayParameters* memory = (ValvinixCommon.DisplayParameters*)NativeMethods.OperatorNew(24u);
			bool constructed = false;
			ValvinixCommon.DisplayParameters* dpParameters;
			try
			{
				if (memory != null)
					dpParameters = NativeMethods.ConstructDisplayParameters(memory);
				else
					dpParameters = null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
					NativeMethods.OperatorDelete(memory);
			}
			m_dpParameters = dpParameters;
		}
		
		/// <summary>
		/// Reads a mode written as width x height, frequency and bits per pixel, e.g. "1920x1080
		/// 60 32", into a new native object.
		/// </summary>
		private void fromString(string strParameters)
		{
			ValvinixCommon.DisplayParameters* memory = (ValvinixCommon.DisplayParameters*)NativeMethods.OperatorNew(24u);
			m_dpParameters = (memory != null) ? NativeMethods.ConstructDisplayParameters(memory) : null;
			// Splitting on both 'x' and space, with empty entries removed, turns "1920x1080 60 32"
			// into the four tokens 1920, 1080, 60 and 32. Fewer than four tokens throws
			// IndexOutOfRangeException, a token that is not a number throws FormatException, and
			// any token after the fourth is ignored.
			string[] values = strParameters.Split(new char[] { 'x', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			SetPixelsWidth(uint.Parse(values[0]));
			SetPixelsHeight(uint.Parse(values[1]));
			SetDisplayFrequency(uint.Parse(values[2]));
			SetBitsPerPixel(uint.Parse(values[3]));
		}

		/// <summary>
		/// Hands out the raw pointer so native calls can fill or read this object in place; the
		/// pointer stays valid only until Dispose.
		/// </summary>
		internal ValvinixCommon.DisplayParameters* NativeParameters
		{
			get { return m_dpParameters; }
		}

		public virtual void Dispose()
		{
			Dispose(true);
		}
		
		public void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The pointer is destroyed, freed and then nulled, so a second Dispose finds null and
			// does nothing more.
			ValvinixCommon.DisplayParameters* ptr = m_dpParameters;
			if (ptr != null)
			{
				NativeMethods.DestroyDisplayParameters(ptr);
				NativeMethods.OperatorDelete(ptr);
			}
			m_dpParameters = null;
			if (disposing)
			{
				GC.SuppressFinalize(this);
			}
		}

		public uint GetDisplayFrequency()
		{
			return NativeMethods.GetDisplayFrequency(m_dpParameters);
		}
		
		public void SetDisplayFrequency(uint ulDisplayFrequency)
		{
			NativeMethods.SetDisplayFrequency(m_dpParameters, ulDisplayFrequency);
		}
		
		public uint GetBitsPerPixel()
		{
			return NativeMethods.GetBitsPerPixel(m_dpParameters);
		}
		
		public void SetBitsPerPixel(uint ulBitsPerPixel)
		{
			NativeMethods.SetBitsPerPixel(m_dpParameters, ulBitsPerPixel);
		}
		
		public uint GetPixelsWidth()
		{
			return NativeMethods.GetPixelsWidth(m_dpParameters);
		}
		
		public void SetPixelsWidth(uint ulPixelWidth)
		{
			NativeMethods.SetPixelsWidth(m_dpParameters, ulPixelWidth);
		}
		
		public uint GetPixelsHeight()
		{
			return NativeMethods.GetPixelsHeight(m_dpParameters);
		}
		
		public void SetPixelsHeight(uint ulPixelHeight)
		{
			NativeMethods.SetPixelsHeight(m_dpParameters, ulPixelHeight);
		}
		
		public int GetXCoordinate()
		{
			return NativeMethods.GetXCoordinate(m_dpParameters);
		}
		
		public void SetXCoordinate(int ulX)
		{
			NativeMethods.SetXCoordinate(m_dpParameters, ulX);
		}
		
		public int GetYCoordinate()
		{
			return NativeMethods.GetYCoordinate(m_dpParameters);
		}
		
		public void SetYCoordinate(int ulY)
		{
			NativeMethods.SetYCoordinate(m_dpParameters, ulY);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		[System.Runtime.CompilerServices.SpecialName]
		public static bool op_Equality(ManagedDisplayParameters lhs, ManagedDisplayParameters rhs)
		{
			// Compares only frequency, bits per pixel, width and height, leaving the X and Y
			// coordinates out, so the same mode at two positions counts as equal. Both arguments
			// must be non-null because their pointers are read directly.
			return (NativeMethods.GetDisplayFrequency(lhs.m_dpParameters) == NativeMethods.GetDisplayFrequency(rhs.m_dpParameters) && NativeMethods.GetBitsPerPixel(lhs.m_dpParameters) == NativeMethods.GetBitsPerPixel(rhs.m_dpParameters) && NativeMethods.GetPixelsWidth(lhs.m_dpParameters) == NativeMethods.GetPixelsWidth(rhs.m_dpParameters) && NativeMethods.GetPixelsHeight(lhs.m_dpParameters) == NativeMethods.GetPixelsHeight(rhs.m_dpParameters));
		}
		
		/// <summary>
		/// Only stops the finalizer from running; the native object stays allocated until Dispose
		/// is called.
		/// </summary>
		public void FinalizeNow()
		{
			GC.SuppressFinalize(this);
		}
	}
}
