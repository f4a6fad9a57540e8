/*
 * Two window helpers: one finds the processes whose main window title contains a given text, and
 * one sets a list view's icon spacing through a window message.
 */
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

namespace Utility
{
    public static class WindowUtility
    {
        public static Process[] GetProcessesByWindowTitle(string windowTitle)
        {
            ArrayList listPro = new ArrayList();
            foreach (Process pc in Process.GetProcesses())
            {
                // IndexOf here is a case-sensitive, culture-sensitive substring test, and an empty
                // windowTitle matches every process.
                if (0 <= pc.MainWindowTitle.IndexOf(windowTitle))
                {
                    listPro.Add(pc);
                }
            }

            return (Process[])listPro.ToArray(typeof(System.Diagnostics.Process));
        }

        public static void ListViewItem_SetSpacing(ListView listview, short leftPadding, short topPadding)
        {
            const int LVM_FIRST = 0x1000;
            const int LVM_SETICONSPACING = LVM_FIRST + 53;

            // Reading Handle creates the list view's window if it doesn't exist yet. The message
            // goes with wParam 0 and the value NativeMethods.MakeLong builds from the two
            // paddings.
            NativeMethods.SendMessage(
                listview.Handle,
                LVM_SETICONSPACING,
                0,
                NativeMethods.MakeLong(leftPadding, topPadding)
            );
        }
    }
}
