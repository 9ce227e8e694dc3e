using System;
using System.IO;
using System.Linq;

namespace ResultReader.Managers
{
	/// <summary>
	/// Owns the buffered reader for one file and closes it when disposed.
	/// </summary>
	public class StreamManger : IDisposable
	{
		private BufferedStreamReader mReader;
		private String mFilePath = "";
		#region Constructor
		public StreamManger(String aFilePath)
		{
			mFilePath = aFilePath;
			mReader = new BufferedStreamReader(mFilePath);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Move the filestream to the absolute desired position.
		/// </summary>
		/// <param name="aPosition">The absolute position in the filestream to move to.</param>
		public void SeekToPosition(long aPosition)
		{
			// Buffered data is discarded before every seek; otherwise the next read would return
			// text from the old position.
			mReader.DiscardBufferedData();
			mReader.BaseStream.Seek(aPosition, SeekOrigin.Begin);
		}

		/// <summary>
		/// Move the filestream relative to the current position.
		/// </summary>
		/// <param name="aPosition">The relative position in the filestream to move to from the current position.</param>
		public void SeekToOffset(long aPosition)
		{
			mReader.DiscardBufferedData();
			mReader.BaseStream.Seek(aPosition, SeekOrigin.Current);
		}

		/// <summary>
		/// Move the filestream to the beginning of the stream.
		/// </summary>
		public void SeekToBeginning()
		{
			mReader.DiscardBufferedData();
			mReader.BaseStream.Seek(0, SeekOrigin.Begin);
		}
		#endregion

		/// <summary>
		/// Get wrapped stream.
		/// </summary>
		public BufferedStreamReader Reader
		{
			get
			{
				return mReader;
			}
		}

		#region IDisposable Members
		~StreamManger()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The reader is closed only on explicit Dispose; the finalizer path does nothing with it,
		/// since managed objects may already be finalized.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (mReader != null)
				{
					mReader.Close();
					mReader.Dispose();
					// Setting the field to null makes repeated Dispose calls harmless; Reader
					// returns null afterwards.
					mReader = null;
				}
			}
		}
		#endregion
	}

}
