using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Utility
{
    /// <summary>
    /// Starting and releasing the Office applications the utilities drive. On .NET this is COM
    /// activation by ProgID or CLSID and Marshal.ReleaseComObject. Mono has no COM activation: there
    /// the ProgID or CLSID is looked up among the application classes of the Office interop that is
    /// referenced (the stand-in in stubs/OfficeInterop), whose objects are plain managed objects that
    /// need no release.
    /// </summary>
    internal static class ComMarshal
    {
        private static readonly bool noComActivation = Type.GetType("Mono.Runtime") != null;

        private static readonly Type[] applications =
        {
            typeof(Microsoft.Office.Interop.Excel.ApplicationClass),
            typeof(Microsoft.Office.Interop.Word.ApplicationClass),
            typeof(Microsoft.Office.Interop.PowerPoint.ApplicationClass)
        };

        /// <summary>The class registered under progID, or null when there is none.</summary>
        public static Type GetTypeFromProgID(string progID)
        {
            if (!noComActivation) return Type.GetTypeFromProgID(progID);
            return applications.FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                .Any(a => string.Compare(((ProgIdAttribute)a).Value, progID, true) == 0));
        }

        /// <summary>The class registered under clsid; null under Mono when there is none.</summary>
        public static Type GetTypeFromCLSID(Guid clsid)
        {
            if (!noComActivation) return Marshal.GetTypeFromCLSID(clsid);
            return applications.FirstOrDefault(t => t.GUID == clsid);
        }

        /// <summary>Releases a COM object; a managed object needs nothing.</summary>
        public static int ReleaseComObject(object o)
        {
            return Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0;
        }
    }
}
