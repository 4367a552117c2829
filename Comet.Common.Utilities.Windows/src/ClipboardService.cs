using System.Diagnostics.CodeAnalysis;

using System;
using Comet.Common.Contracts.Interfaces;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// This class uses the System.Windows.Forms.Clipboard.SetText method on a single-threaded apartment thread
	/// and rethrows any exception thrown on that thread on the calling thread.
	/// </summary>
	public sealed class ClipboardService : IClipboardService
	{
		/// <summary>
		/// Writes the passed in text in clipboard using System.Windows.Forms.Clipboard.SetText method
		/// </summary>
		/// <param name="text"></param>
		public void SetText(string? text)
		{
			ExceptionDispatchInfo? capturedEx = null;
			
			// The clipboard requires a single-threaded apartment, so a dedicated STA thread is
			// used whatever the caller's apartment. Join blocks the caller until the copy
			// finishes.
			Thread t = new(new ThreadStart(() =>
			{
				try
				{
					Clipboard.SetText(text);
				}
				catch (Exception ex)
				{
					// Capturing the exception keeps the original stack trace when it is rethrown
					// on the calling thread.
					capturedEx = ExceptionDispatchInfo.Capture(ex);
				}
			}));
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			t.Join();

			//throws the exception only if caught from the background thread.
			capturedEx?.Throw();
		}
	}
}
