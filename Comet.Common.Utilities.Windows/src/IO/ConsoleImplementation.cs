using System;
using JetBrains.Annotations;
using Comet.Common.Utilities.Interfaces;

namespace Comet.Common.Utilities.IO
{
	/// <summary>
	/// Console implementation
	/// </summary>
	/// <seealso cref="IConsole" />
	[PublicAPI]
	public sealed class ConsoleImplementation : IConsole
	{
		/// <summary>
		/// Writes a line with the provided message to console.
		/// </summary>
		/// <param name="message">The message.</param>
		public void WriteLine(string message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Writes the provided message to console in the provided color.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="color">The color.</param>
		public void WriteInColor(string message, ConsoleColor color)
		{
			// The previous colour is saved so it can be restored afterwards.
			var previousColor = this.ForegroundColor;
			ForegroundColor = color;

			// Restores the colour on dispose, so it is reset even if the write throws.
			using (new ActionDisposer(() => ForegroundColor = previousColor, false))
			{
				Console.Write(message);
			}
		}

		/// <summary>
		/// Writes a line with the provided message to console and in the provided color.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="color">The color.</param>
		public void WriteLineInColor(string message, ConsoleColor color)
		{
			var previousColor = this.ForegroundColor;
			ForegroundColor = color;

			// Same restore pattern as WriteInColor, but it ends the line.
			using (new ActionDisposer(() => ForegroundColor = previousColor, false))
			{
				Console.WriteLine(message);
			}
		}

		/// <summary>
		/// Writes the provided message to console.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Write(string message)
		{
			Console.Write(message);
		}

		/// <summary>
		/// Reads the pressed key.
		/// </summary>
		/// <returns>The Key pressed</returns>
		public ConsoleKeyInfo ReadKey()
		{
			return Console.ReadKey();
		}

		/// <summary>
		/// Gets or sets the foreground color of the console.
		/// </summary>
		/// <value>
		/// The foreground color.
		/// </value>
		public ConsoleColor ForegroundColor
		{
			// Reads and writes the process-wide console colour, so it affects all writers in the
			// process.
			get { return Console.ForegroundColor; }
			set { Console.ForegroundColor = value; }
		}
	}
}
