/*
 * Exposes the show, activate, close, visibility and dispatcher members of a WPF window;
 * WindowForTest reaches the underlying Window only inside its assembly.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Comet.Common.Utilities
{
    public interface IWindow
    {
        public bool IsVisible { get; }
        public void Show();
        public bool? ShowDialog();
        public bool Activate();
        public void Close();
        public event EventHandler Closed;
        public event EventHandler ContentRendered;
        public Dispatcher Dispatcher { get; }
        internal Window WindowForTest { get; }
    }
}
