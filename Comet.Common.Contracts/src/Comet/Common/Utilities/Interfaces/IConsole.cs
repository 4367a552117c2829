using System;

namespace Comet.Common.Utilities.Interfaces;

/// <summary>
/// Interface for wrapping around <see cref="Console"/>.
/// The intended use is to enable testing of code that previously used the static version by letting you pass in a
/// descendant of this type.
/// </summary>
public interface IConsole
{
    /// <summary>
    /// The color of the text written to the console.
    /// </summary>
    ConsoleColor ForegroundColor { get; set; }

    /// <summary>Writes the specified string value, followed by the current line terminator, to the standard output stream.</summary>
    /// <param name="message">The value to write.</param>
    /// <exception cref="T:System.IO.IOException">An I/O error occurred.</exception>
    void WriteLine(string message);

    /// <summary>Writes the specified string value to the standard output stream.</summary>
    /// <param name="message">The value to write.</param>
    /// <exception cref="T:System.IO.IOException">An I/O error occurred.</exception>
    void Write(string message);

    /// <summary>Writes the specified string to the console in the given color.</summary>
    /// <param name="message">The value to write.</param>
    /// <param name="color">The color to write the line in.</param>
    /// <exception cref="System.ArgumentException"><paramref name="message"/> is null.</exception>
    /// <exception cref="System.IO.IOException">An I/O error occurred.</exception>
    void WriteInColor(string message, ConsoleColor color);

    /// <summary>Writes the specified string followed by a line break to the console in the given color.</summary>
    /// <param name="message">The value to write.</param>
    /// <param name="color">The color to write the line in.</param>
    /// <exception cref="System.ArgumentException"><paramref name="message"/> is null.</exception>
    /// <exception cref="System.IO.IOException">An I/O error occurred.</exception>
    void WriteLineInColor(string message, ConsoleColor color);

    /// <summary>
    /// Acquires the next character or function key pressed by the user. 
    /// The pressed key is displayed in the console window.
    /// </summary>
    /// <returns><see cref="ConsoleKeyInfo"/></returns>
    /// <exception cref="InvalidOperationException">Invalid operation.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Argument out of range.</exception>
    ConsoleKeyInfo ReadKey();
}
