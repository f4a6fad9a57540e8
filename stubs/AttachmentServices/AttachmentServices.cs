using System;
using System.IO;

namespace Utility
{
    /// <summary>
    /// Stand-in for the Windows attachment manager (shell coclass AttachmentServices) written for this
    /// project: there is no antivirus engine to hand a file to here, so Save answers as the attachment
    /// manager does for a clean file (S_OK), or ERROR_FILE_NOT_FOUND when the file is missing.
    /// </summary>
    public class AttachmentServices : AntiVirusUtility.IAttachmentExecute
    {
        private const int S_OK = 0;
        private const int ERROR_FILE_NOT_FOUND = unchecked((int)0x80070002);

        private string localPath;

        public int SetClientTitle(string pszTitle) { return S_OK; }
        public void SetClientGuid(ref Guid guid) { }
        public void SetLocalPath(string pszLocalPath) { localPath = pszLocalPath; }
        public void SetFileName(string pszFileName) { }
        public int SetSource(string pszSource) { return S_OK; }
        public int SetReferrer(string pszReferrer) { return S_OK; }
        public int CheckPolicy() { return S_OK; }

        public int Prompt(IntPtr hwnd, AntiVirusUtility.ATTACHMENT_PROMPT prompt, out AntiVirusUtility.ATTACHMENT_ACTION paction)
        {
            paction = AntiVirusUtility.ATTACHMENT_ACTION.ATTACHMENT_ACTION_SAVE;
            return S_OK;
        }

        public int Save()
        {
            return localPath != null && File.Exists(localPath) ? S_OK : ERROR_FILE_NOT_FOUND;
        }

        public int Execute(IntPtr hwnd, string pszVerb, ref IntPtr phProcess) { return S_OK; }
        public int SaveWithUI(IntPtr hwnd) { return S_OK; }
        public int ClearClientState() { localPath = null; return S_OK; }
    }
}
