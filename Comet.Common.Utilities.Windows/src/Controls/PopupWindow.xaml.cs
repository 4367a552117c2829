/*
 * Shows a small popup of stacked text messages next to a screen rectangle, placed against the
 * taskbar edge. Callers on any thread add or remove messages by id, and each request is queued. A
 * low-priority background thread hands the queued requests one at a time to the main dispatcher,
 * waiting for each to be applied before taking the next. On the dispatcher, the message list is
 * updated, the window is moved and sized against the taskbar, the text is rebuilt newest first,
 * and the popup is opened or closed. A removal that arrives within one second of its message being
 * shown is postponed until that second has passed.
 */
using Autodesk.Common.Windows;
using Autodesk.Common.Windows.Controls;
using static Autodesk.Common.Windows.Win32.NativeMethods;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Utilities.Controls
{
    /// <summary>
    /// NOT designed for general usage. throws MicrosoftException upon disposal if ever Window.ShowDialog() is used.
    /// </summary>
    public sealed partial class PopupWindow : Window, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Static, so the enqueue-and-signal steps of every instance are serialized on this one
        /// object.
        /// </summary>
        private static readonly object _lock = new object();
        private bool _disposed;
        /// <summary>
        /// Messages currently shown, oldest first; changed only inside UpdateTipInternalAction on
        /// the dispatcher.
        /// </summary>
        private List<MessageData> _messages = new List<MessageData>();
        private readonly Thread _messageDataProcessingThread;
        /// <summary>
        /// Dispatcher given to the constructor; icon changes, mouse handling, closing and every
        /// message update are sent through it.
        /// </summary>
        private Dispatcher _mainDispatcher;
        private Action EmptyDelegate = delegate () { };
        /// <summary>
        /// Signalled on each enqueue; it wakes the processing thread after that thread has found
        /// the queue empty.
        /// </summary>
        private AutoResetEvent _processMessageDataEvent_AutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Signalled at the end of each message update on the dispatcher, releasing the processing
        /// thread to dequeue the next request.
        /// </summary>
        private AutoResetEvent _processMessageDataEvent2_AutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Rectangle from the latest AddMessage call; every later update, removals included,
        /// positions the window from it.
        /// </summary>
        private Rectangle _parentRectangle;
        /// <summary>
        /// Requests enqueued by caller threads and dequeued only by the processing thread, in
        /// arrival order.
        /// </summary>
        private ConcurrentQueue<MessageData> _messageDataEventQueue = new ConcurrentQueue<MessageData>();
        /// <summary>
        /// Lower bound on how long a shown message stays up before its removal is applied.
        /// </summary>
        private readonly long _tipMinimumRequiredVisibilityMilliseconds = 1000; //1 second

        #endregion Private Fields

        #region Class MessageData
        /// <summary>
        /// One add or remove request. Equality and hash use only Id, so a removal built from just
        /// an id matches the stored add entry in List.IndexOf and Remove.
        /// </summary>
        private sealed class MessageData
        {
            public readonly Guid Id;

            public Action MessageShownCallback;
            public string Message = string.Empty;
            public bool IsAdd = true;
            /// <summary>
            /// Started when the popup opens with this message in its text; read on removal to
            /// measure how long the message has been visible.
            /// </summary>
            public Stopwatch TipUpSW = new Stopwatch();

            public MessageData(Guid id)
            {
                this.Id = id;
            }

            public override int GetHashCode()
            {
                return this.Id.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return this.Id == (obj as MessageData)?.Id;
            }
        }
        #endregion MessageData class

        #region Constructor

        public PopupWindow(Dispatcher dispatcher)
        {
            this.ShowInTaskbar = false;
            InitializeComponent();
            this._mainDispatcher = dispatcher;

            //Starting event processing thread
            _messageDataProcessingThread = new Thread(ProcessObjectEvent)
            {
                IsBackground = true,
                Priority = ThreadPriority.Lowest
            };
            // The processing thread starts here, so requests can be queued before the window is
            // ever shown.
            _messageDataProcessingThread.Start();

            // A mouse press anywhere on the window closes the popup but keeps the message list;
            // the next update reopens it if any text remains.
            this.MouseDown += PopupWindow_MouseDown;
            this.Closing += PopupWindow_Closing;
        }

        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// On Windows 10, due to some rendering problem, use fewer numbers of different icon for tooltip.
        ///  Using same icon for all tips seems to work. Alternatively, we can save icon to a file instead of
        ///  using it directly from Icon
        /// </summary>
        /// <param name="icon"></param>
        public void SetIcon(Icon icon)
        {
            Action action = () =>
            {
                SetIconAction(icon);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(action);
        }

        private void SetIconAction(Icon icon)
        {
            // A null icon clears the image; otherwise the icon is converted to a WPF bitmap on the
            // dispatcher thread.
            this._image.Source = icon == null ? null : ToImageSource(icon);
        }
        public Guid AddMessage(Rectangle rectangle, string text)
        {
            return AddMessage(rectangle, text, null);
        }

        public Guid AddMessage(Rectangle rectangle, string text, Action messageShownCallback)
        {
            var md = new MessageData(Guid.NewGuid())
            {
                Message = text,
                IsAdd = true,
                MessageShownCallback = messageShownCallback
            };
            // Written on the caller's thread before queuing, so a queued update uses whichever
            // rectangle the most recent AddMessage stored by the time it runs.
            _parentRectangle = rectangle;
            UpdateTip(md);
            // The returned id is the only handle for taking this message down through
            // RemoveMessage.
            return md.Id;
        }

        /// <summary>
        /// Like dispose, call this only once. Accesing disposed object causes error.
        /// </summary>
        /// <param name="id"></param>
        public void RemoveMessage(Guid id)
        {
            // Only the id is needed, because the stub equals the stored entry through
            // MessageData's id-based equality.
            var md = new MessageData(id)
            {
                IsAdd = false
            };
            UpdateTip(md);
        }
        /// <summary>
        /// Dispose this object when you're done, otherwise you'll eventually run out of resources.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here, so the thread abort and the event disposal happen once.
            if (this._disposed)
            {
                return;
            }
            this._disposed = true;

            this._messageDataProcessingThread.Abort();
            this._processMessageDataEvent2_AutoResetEvent.Dispose();
            this._processMessageDataEvent_AutoResetEvent.Dispose();
        }

        #endregion Public Methods

        #region Private Methods

        private void PopupWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Action action = () =>
            {
                PopupWindow_MouseDownAction(sender, e);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(action);
        }
        private void PopupWindow_MouseDownAction(object sender, MouseButtonEventArgs e)
        {
            this._popup.IsOpen = false;
        }

        private void PopupWindow_Closing(object sender, CancelEventArgs e)
        {
            DispatcherCheckAccessAndBeginInvokeIfNecessary(this.Dispose);
        }

        private static ImageSource ToImageSource(Icon icon)
        {
            // uses marshalling from Win32 to turn an Icon object to an ImageSource
            using (var bitmap = icon.ToBitmap())
            {
                // GetHbitmap hands back a GDI bitmap handle owned by the caller; it is released
                // right after CreateBitmapSourceFromHBitmap has built a WPF bitmap from it.
                IntPtr hBitmap = bitmap.GetHbitmap();
                ImageSource image = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // A false result from the release raises Win32Exception, and no image is returned.
                if (!Memory.DeleteObject(hBitmap))
                {
                    throw new Win32Exception();
                }
                return image;
            }
        }
        #region ProcessingObjectEvents
        /// <summary>
        /// Wrap all of the internal object events into one single function so it can run in its own thread
        /// </summary>
        private void ProcessObjectEvent()
        {
            // Runs until Dispose sets the flag. The first event is waited on only when nothing is
            // queued; a Set made while the inner loop was busy leaves the event signalled, so that
            // later wait returns at once.
            while (!_disposed)
            {
                if (_messageDataEventQueue.Count == 0)//Halting thread until event is started
                {
                    this._processMessageDataEvent_AutoResetEvent.WaitOne();
                }

                // The first request of a batch is taken without waiting; each later one waits for
                // the second event, which the dispatcher sets after applying the previous request,
                // so this loop posts the next request only after the previous one has run.
                bool isFirstEntry = true;
                while (!_disposed)
                {
                    if (!isFirstEntry)
                    {
                        this._processMessageDataEvent2_AutoResetEvent.WaitOne();
                    }
                    isFirstEntry = false;
                    // An empty queue ends the batch and returns to the outer wait.
                    if (!_messageDataEventQueue.TryDequeue(out var md))
                    {
                        break;
                    }
                    UpdateTipInternal(md);
                }
            }
        }

        #endregion ProcessingObjectEvents

        private void UpdateTip(MessageData md)
        {
            // The enqueue runs on the caller's thread, so requests are queued in the order made.
            lock (_lock)
            {
                this._messageDataEventQueue.Enqueue(md);
                this._processMessageDataEvent_AutoResetEvent.Set();
            }
        }
        private void UpdateTipInternal(MessageData md)
        {
            Action action = () =>
            {
                UpdateTipInternalAction(md);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(action);
        }

        private void UpdateTipInternalAction(MessageData md)
        {
            // A postponed removal can arrive after the window closed and disposed its events.
            if (this._disposed)
            {
                return;
            }
            if (md.IsAdd)
            {
                this._messages.Add(md);
            }
            else
            {
                // A removal whose id is not in the list changes nothing here, but still reruns the
                // layout and text steps below.
                int index = this._messages.IndexOf(md);
                if (index >= 0)
                {
                    MessageData currentMd = this._messages[index];
                    long upTimeMilliseconds = currentMd.TipUpSW.ElapsedMilliseconds;
                    // Postponed only while the popup is open and the message has been up for at
                    // most the minimum. Example: shown 300 ms ago, so a task sleeps 1000 - 300 =
                    // 700 ms; by the retry the elapsed time is over 1000 ms and the entry is
                    // removed. The list is unchanged meanwhile.
                    if (this._popup.IsOpen && upTimeMilliseconds <= _tipMinimumRequiredVisibilityMilliseconds)
                    {
                        _ = Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep((int)(_tipMinimumRequiredVisibilityMilliseconds - upTimeMilliseconds));
                            // The retry bypasses the queue and goes straight to the dispatcher.
                            UpdateTipInternal(md);
                        });
                    }
                    else
                    {
                        // Taken immediately when the popup is closed, for example after a mouse
                        // press, or when the message has been up longer than the minimum.
                        currentMd.TipUpSW.Stop();
                        this._messages.Remove(md);
                    }
                }
            }
            //Caculate the Top-Left position
            try
            {
                var taskbar = new Taskbar();

                int intWidth = 0;
                int intHeight = 0;
                int intMarginTopBottom = 0;
                int intMarginLeftRight = 0;
                Rect workingArea = SystemParameters.WorkArea;
                PlacementMode placementMode = PlacementMode.Top;

                // The default is a bottom taskbar: the window spans the parent rectangle
                // horizontally, its top sits at the taskbar's top edge (or the work-area bottom
                // when auto-hidden), its height is the taskbar's (0 when auto-hidden), and the
                // popup opens above it.
                intWidth = this._parentRectangle.Right - this._parentRectangle.Left;
                intHeight = taskbar.AutoHide ? 0 : taskbar.Size.Height;
                intMarginTopBottom = taskbar.AutoHide ? Convert.ToInt32(workingArea.Bottom, CultureInfo.InvariantCulture) : taskbar.Location.Y;
                intMarginLeftRight = this._parentRectangle.Left;

                // The left and right cases swap axes, with the window spanning the rectangle
                // vertically, taking the taskbar width, and the popup opening toward the screen
                // interior; a top taskbar puts the window at y 0 with the popup below it.
                if (taskbar.Position == TaskbarPosition.Left)
                {
                    placementMode = PlacementMode.Right;
                    intWidth = taskbar.AutoHide ? 0 : taskbar.Size.Width;
                    intHeight = this._parentRectangle.Bottom - this._parentRectangle.Top;
                    intMarginTopBottom = this._parentRectangle.Top;
                    intMarginLeftRight = 0;
                }
                else if (taskbar.Position == TaskbarPosition.Top)
                {
                    placementMode = PlacementMode.Bottom;
                    intWidth = this._parentRectangle.Right - this._parentRectangle.Left;
                    intHeight = taskbar.AutoHide ? 0 : taskbar.Size.Height;
                    intMarginTopBottom = 0;
                    intMarginLeftRight = this._parentRectangle.Left;
                }
                else if (taskbar.Position == TaskbarPosition.Right)
                {
                    placementMode = PlacementMode.Left;
                    intWidth = taskbar.AutoHide ? 0 : taskbar.Size.Width;
                    intHeight = this._parentRectangle.Bottom - this._parentRectangle.Top;
                    intMarginTopBottom = this._parentRectangle.Top;
                    intMarginLeftRight = taskbar.AutoHide ? Convert.ToInt32(workingArea.Right, CultureInfo.InvariantCulture) : taskbar.Location.X;
                }
                this._popup.PlacementTarget = this;
                this._popup.Placement = placementMode;

                if (Top != intMarginTopBottom || Left != intMarginLeftRight || Width != intWidth ||
                   Height != intHeight)
                {
                    Top = intMarginTopBottom;
                    Left = intMarginLeftRight;
                    Width = intWidth;
                    Height = intHeight;
                }
            }
            catch { }

            // Build the newest text string
            var tipText = new StringBuilder();
            // Walks the list backwards so the newest message is on the first line: adding "A" then
            // "B" gives "B", a line break, then "A".
            for (var i = this._messages.Count - 1; i >= 0; i--)
            {
                var messageInfo = this._messages[i].Message;
                if (!string.IsNullOrEmpty(tipText.ToString()))
                {
                    tipText.AppendLine();
                }
                tipText.Append(messageInfo);
            }
            this._textBlock.Text = tipText.ToString();

            // Refresh UI
            if (!string.IsNullOrEmpty(tipText.ToString()))
            {
                this._popup.IsOpen = true;
                // For an add, md is the stored entry, so its visible time starts when the popup
                // opens; Stopwatch.Start on a running watch leaves it running.
                md.TipUpSW.Start();
            }
            else
            {
                // Empty text, from no messages or only empty ones, closes the popup.
                this._popup.IsOpen = false;
            }
            RefreshPopUp();
            if (md.IsAdd)
            {
                if (md.MessageShownCallback != null)
                {
                    // The shown callback runs on a thread-pool task, so it does not run on the
                    // dispatcher thread.
                    _ = Task.Factory.StartNew(() =>
                    {
                        md.MessageShownCallback();
                    });
                }
                // Both branches release the processing thread for the next queued request.
                this._processMessageDataEvent2_AutoResetEvent.Set();
            }
            else
            {
                this._processMessageDataEvent2_AutoResetEvent.Set();
            }
        }

        private void RefreshPopUp()
        {
            // Dispatcher.Invoke returns only after the empty delegate has run at Normal priority
            // on the popup's dispatcher.
            this._popup.Dispatcher.Invoke(DispatcherPriority.Normal, EmptyDelegate);
        }
        private void DispatcherCheckAccessAndBeginInvokeIfNecessary(Action action)
        {
            DispatcherUtil.DispatcherCheckAccessAndBeginInvokeIfNecessary(this._mainDispatcher, action);
        }
        #endregion Private Methods
    }
}
