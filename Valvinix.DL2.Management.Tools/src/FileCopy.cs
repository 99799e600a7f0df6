/*
 * Copies one file through the Win32 CopyFileEx call and turns each of its progress callbacks into
 * a CopyFileProgress event carrying kilobyte and percent figures. CopyFile clears away any
 * existing destination, resets the cancel flag, then blocks while the native copy runs and calls
 * CopyFileProgressCallback. Setting CancelCopyFile during the copy makes the next callback ask the
 * CancelMessageBoxHandler whether to stop.
 */
using System;
using Valvinix.DL2.Tools;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace Valvinix.DL2.Management.Tools
{
	public class FileCopy
	{
		private enum CopyProgressCallbackReason : uint
		{
			CALLBACK_CHUNK_FINISHED = 0x00000000,
			CALLBACK_STREAM_SWITCH = 0x00000001,
		}

		/// <summary>
		/// Tells CopyFileEx to keep copying; the callback returns this unless a cancel is
		/// confirmed.
		/// </summary>
		public const int PROGRESS_CONTINUE = 0;

		/// <summary>
		/// Tells CopyFileEx to stop; Win32 then deletes the partial destination file.
		/// </summary>
		private const int PROGRESS_CANCEL = 1;
		
		/// <summary>
		/// Win32 flag that records progress in the destination so an interrupted copy can be
		/// resumed.
		/// </summary>
		private const int COPY_FILE_RESTARTABLE = 0x000000002;

		/// <summary>
		/// Must match the native progress routine's parameter order and types exactly, since
		/// CopyFileEx calls it through a function pointer.
		/// </summary>
		private delegate int CopyFileProgressCallbackDelegate(
			long TotalFileSize,
			long TotalBytesTransferred,
			long StreamSize,
			long StreamBytesTransferred,
			uint dwStreamNumber,
			CopyProgressCallbackReason dwCallbackReason,
			IntPtr hSourceFile,
			IntPtr hDestinationFile,
			IntPtr lpData);

		public event EventHandler<CopyFileProgressEventArgs> CopyFileProgress;

		/// <summary>
		/// Source name without directory, set by CopyFile and placed in every event so listeners
		/// know which file is moving.
		/// </summary>
		private string fileName = null;

		private bool cancelFileCopy = false;

		private CancelMessageBoxHandler cancelMessageBoxHandler = null;

		[DllImport("kernel32.dll",
				   CharSet = CharSet.Ansi,
				   SetLastError = true)]
		static extern int CopyFileEx(string lpExistingFileName,
			string lpNewFileName,
			[MarshalAs(UnmanagedType.FunctionPtr)] CopyFileProgressCallbackDelegate copyFileProgressCallbackDelegate,
			IntPtr lpData,
			bool pbCancel,
			int dwCopyFlags);

		public FileCopy( CancelMessageBoxHandler handlerToUse )
		{
			this.cancelMessageBoxHandler = handlerToUse;
		}

		public bool CancelCopyFile
		{
			get
			{
				return cancelFileCopy;
			}
			set
			{
				cancelFileCopy = value;
			}
		}

		public int CopyFile( string sourceFilePathArg, string destinationFilePathArg )
		{
			MemoryLogger.LogWriteInfo( string.Format( "sourceFilePath = {0}", sourceFilePathArg ) );
			MemoryLogger.LogWriteInfo( string.Format( "destinationFilePath = {0}", destinationFilePathArg ) );

			fileName = Path.GetFileName( sourceFilePathArg );

			try
			{
				// Clearing attributes first lets the delete succeed on a read-only file; any
				// failure is only logged and the copy is still attempted.
				if ( File.Exists( destinationFilePathArg ) )
				{
					File.SetAttributes( destinationFilePathArg, FileAttributes.Normal );
					File.Delete( destinationFilePathArg );
				}
			}
			catch ( Exception e )
			{
				MemoryLogger.LogWriteException( e );
			}
		
			// Clears a cancel request left over from an earlier copy so it cannot stop this one.
			cancelFileCopy = false;

			CopyFileProgressCallbackDelegate copyFileProgressDelegate = new CopyFileProgressCallbackDelegate( this.CopyFileProgressCallback );
			
			int returnValue = CopyFileEx( sourceFilePathArg,
				destinationFilePathArg,
				copyFileProgressDelegate,
				IntPtr.Zero,
				cancelFileCopy,
				COPY_FILE_RESTARTABLE );

			// Zero means failure, including a user cancel; GetLastWin32Error works here because
			// the import sets SetLastError.
			if ( returnValue == 0 )
			{
				MemoryLogger.LogWriteError( String.Format( "Copy failed with reason {0}", Marshal.GetLastWin32Error() ) );
			}

			if ( File.Exists( destinationFilePathArg ) )
			{
				// The copy carries the source attributes, so the destination is reset to Normal,
				// letting a later CopyFile delete or overwrite it.
				File.SetAttributes( destinationFilePathArg, FileAttributes.Normal );
			}

			return returnValue;
		}

		private int CopyFileProgressCallback(
			long TotalFileSize,
			long BytesTransfered,
			long StreamSize,
			long StreamBytesTransfered,
			uint DwStreamNumber,
			CopyProgressCallbackReason dwCallbackReason,
			IntPtr hSourceFile,
			IntPtr hDestinationFile,
			IntPtr lpData
			)
		{
			if ( CopyFileProgress != null )
			{
				CopyFileProgressEventArgs args = new CopyFileProgressEventArgs( fileName, TotalFileSize, BytesTransfered );

				// trigger the event handler
				CopyFileProgress( this, args );
			}

			if ( cancelFileCopy )
			{
				// Any answer other than Yes clears the flag, so the dialog is not shown again
				// until a new cancel request.
				if ( cancelMessageBoxHandler.ShowDialogBox() == DialogResult.Yes )
				{
					return PROGRESS_CANCEL;
				}
				else
				{
					cancelFileCopy = false;
				}
			}
			
			return PROGRESS_CONTINUE;
		}

		public interface CancelMessageBoxHandler
		{
			DialogResult ShowDialogBox();
		}
	}

	public class CopyFileProgressEventArgs : EventArgs
	{
		private string fileName;

		private int percent100;

		private long totalKilobytes;

		private long processedKilobytes;

		private static uint bytesPerKilobyte = 1024;

		/// <summary>
		/// Figures are truncated to whole kilobytes before the percentage: 10240 of 5120 bytes
		/// gives 10 and 5 KB, 50 percent; 1500 bytes with 1000 done gives 1 and 0 KB, 0 percent; a
		/// nonzero file under 1024 bytes always reports 100.
		/// </summary>
		public CopyFileProgressEventArgs( string fileNameArg, long totalBytes, long processedBytes)
		{
			this.fileName = fileNameArg;
			this.totalKilobytes = totalBytes / bytesPerKilobyte;
			this.processedKilobytes = processedBytes / bytesPerKilobyte;

			// Guards the division for an empty file.
			if ( totalBytes == 0 )
			{
				this.percent100 = 0;
			}
			else if ( totalKilobytes == 0 )
			{
				this.percent100 = 100;
			}
			else
			{
				float percentage = (float)processedKilobytes / (float)totalKilobytes;
				this.percent100 = (int)(percentage * 100);
			}

		}

		public string FileName
		{
			get
			{
				return fileName;
			}
		}


		public int Percent100
		{
			get
			{
				return percent100;
			}
		}

		public long TotalKilobytes
		{
			get
			{
				return totalKilobytes;
			}
		}

		public long ProcessedKilobytes
		{
			get
			{
				return processedKilobytes;
			}
		}
	}
}
