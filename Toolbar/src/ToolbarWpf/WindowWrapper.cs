using System;

namespace ToolbarWpf
{
    /// <summary>
    /// Wraps a window handle, such as the browser's HWND, so a Windows Forms dialog can be shown
    /// with that window as its owner.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr handle;

        public WindowWrapper(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }
    }
}
