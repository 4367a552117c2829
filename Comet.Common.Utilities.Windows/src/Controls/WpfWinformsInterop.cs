using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Threading;

namespace Comet.Common.Utilities.Controls
{
    public static class WpfWinformsInterop
    {
        /// <summary>
        /// Enables keyboard input for a WPF Window that is shown modelessly from a Windows Forms application.
        /// After calling this function, simply call Show() instead of ShowDialog() .
        /// </summary>
        /// <typeparam name="TWindow">Must inherit System.Windows.Window</typeparam>
        /// <param name="w">self</param>
        /// <returns>self - so this function can be used with monadic chaining</returns>
        public static TWindow SetupWpfWindowToHostInWinforms<TWindow>(this TWindow w)
            where
            TWindow : System.Windows.Window
        {
            // Routes keyboard messages from the Windows Forms message loop to the WPF window. Call
            // this before Show.
            ElementHost.EnableModelessKeyboardInterop(w);
            return w;
        }
    }
}
