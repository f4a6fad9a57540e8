using System;
using System.Collections.Generic;
using System.Net;
using CloudClass;

namespace TCWebAPI
{
    /// <summary>
    /// Result of one web API call. ErrorCode is the client-side failure (negative, 0 = none),
    /// RetCode the server result read from the X-Teriocloud-Result header (0 = success).
    /// A fresh or re-initialised result has no RetCode yet (-1), so it counts as success only once
    /// a header was read or SetNoError was called.
    /// </summary>
    public class WebApiRetern
    {
        public enum Code
        {
            Success = 0,
        }

        public enum WebAPIInternalErrorCode
        {
            XmlParseError = -2006,
        }

        public int ErrorCode;
        public int RetCode;
        public HttpStatusCode StatusCode;
        public string retHeader;
        public string XML;
        public string Post;
        public string url;
        public string CustomErrorMessage;
        public string InternalErrorText;
        public int WarningCount;
        public int UploadID = -1;
        public object tag;

        public WebApiRetern()
        {
            Init();
        }

        /// <summary>
        /// Resets the state of the request; WarningCount, UploadID and tag are kept.
        /// </summary>
        public void Init()
        {
            ErrorCode = 0;
            RetCode = -1;
            StatusCode = 0;
            retHeader = "";
            XML = "";
            Post = "";
            url = "";
            CustomErrorMessage = null;
            InternalErrorText = "";
        }

        public void SetNoError()
        {
            ErrorCode = 0;
            RetCode = 0;
        }

        public bool NoError()
        {
            return ErrorCode == 0 && RetCode == 0;
        }

        public bool IsError()
        {
            return !NoError();
        }

        public bool IsWarning()
        {
            return WarningCount > 0;
        }

        /// <summary>
        /// Text of ErrorCode, else of RetCode; callers add CustomErrorMessage themselves.
        /// </summary>
        public string ErrorStr
        {
            get
            {
                if (ErrorCode != 0)
                {
                    return WebApiErrorConst.GetErrorStr(ErrorCode);
                }
                if (RetCode != 0)
                {
                    return WebApiErrorConst.GetApiErrorText(RetCode);
                }
                return "";
            }
        }

        public void WriteLog()
        {
            WriteLog("");
        }

        /// <summary>
        /// Writes the request and its reply to the communication log (level 2).
        /// </summary>
        public void WriteLog(string title)
        {
            if (IniSettings.UseLog < 2)
            {
                return;
            }
            List<string> lines = new List<string>();
            if (!string.IsNullOrEmpty(title))
            {
                lines.Add(title);
            }
            lines.Add("url: " + url);
            lines.Add("post: " + Post);
            lines.Add("status: " + (int)StatusCode + " header: " + retHeader);
            lines.Add("ErrorCode: " + ErrorCode + " RetCode: " + RetCode + " WarningCount: " + WarningCount);
            if (!string.IsNullOrEmpty(InternalErrorText))
            {
                lines.Add(InternalErrorText);
            }
            if (!string.IsNullOrEmpty(XML))
            {
                lines.Add(XML);
            }
            Class_fuc.WriteLog(2, lines.ToArray());
        }
    }

    /// <summary>
    /// Thrown instead of returning a failed result when WebApi.UseException is set.
    /// </summary>
    public class WebApiException : Exception
    {
        public WebApiRetern result;

        public WebApiException(string message, WebApiRetern result)
            : base(message)
        {
            this.result = result;
        }

        /// <summary>
        /// Codes of the user calls (WebApi.8): client error codes and the log level of their dumps.
        /// </summary>
        public static class Cons
        {
            public enum Error
            {
                Unknown = -2999,
                NotXML = -2006,
                AccountLogin = -2009,
            }

            public enum uselogKIND
            {
                Info = 3,
            }
        }
    }

    /// <summary>
    /// Client error codes of the chunked uploads, the same numbers the other calls use.
    /// </summary>
    public enum EnumProgramErrCode
    {
        ERR_WEBPROXY = -2001,
        ERR_RESPONSE = -2004,
        ERR_NORESPONSE = -2005,
        ERR_RES_XML_PARSE = -2006,
        ERR_CHUNK_UPLOAD = -2010,
        ERR_CHUNK_UPLOAD_RETRY = -2017,
        ERR_SYSTEM = -2999,
        ERR_REQUEST = -3000,
    }

    public static class RESULT_CODE
    {
        public const int SUCCESS = 0;
    }

    /// <summary>
    /// Level passed to WebApi.CheckUser.
    /// </summary>
    public static class UserCheckLevel
    {
        public const int NoCheck = 0;
    }

    /// <summary>
    /// Texts for client error codes, server result codes and per-row error codes.
    /// </summary>
    public static class WebApiErrorConst
    {
        private static readonly Dictionary<int, string> errorTexts = new Dictionary<int, string>
        {
            { -1, "The request was not completed." },
            { -2001, "The network is not available." },
            { -2002, "Could not connect to the server." },
            { -2003, "The server returned an error." },
            { -2004, "The server returned an HTTP error." },
            { -2005, "The server did not answer." },
            { -2006, "The server reply could not be read." },
            { -2007, "The server reply belongs to another project." },
            { -2008, "The downloaded archive could not be extracted." },
            { -2009, "The downloaded archive has unexpected contents." },
            { -2010, "Uploading a part of the file failed." },
            { -2016, "The installer could not be downloaded." },
            { -2017, "The transfer failed after all retries." },
            { -2018, "The server did not register the upload." },
            { -2019, "The transfer was cancelled." },
            { -2998, "An internal error occurred." },
            { -2999, "An internal error occurred." },
            { -3000, "Proxy authentication was cancelled." },
        };

        private static readonly Dictionary<int, string> apiTexts = new Dictionary<int, string>
        {
            { 800, "Some of the items could not be processed." },
            { 810, "The number of items exceeds the limit of one request." },
            { 902, "The item has already been deleted." },
            { 903, "The item already exists." },
            { 904, "You have no authority for this operation." },
            { 905, "You have no access to this item." },
            { 906, "An item with the same name is already in the trash box." },
            { 907, "A folder with the same name is already in the trash box." },
            { 908, "The destination folder has been moved to the trash box." },
            { 909, "The folder does not exist." },
            { 917, "There is no data." },
            { 927, "The number of users exceeds the contract." },
            { 943, "The server is busy. Please try again." },
            { 952, "The information has already been updated." },
            { 960, "Another account is using this item." },
            { 969, "The folder is locked." },
        };

        public static string GetErrorStr(int errorCode)
        {
            string text;
            if (errorTexts.TryGetValue(errorCode, out text))
            {
                return text + " (" + errorCode + ")";
            }
            return "Error (" + errorCode + ")";
        }

        public static string GetApiErrorText(int retCode)
        {
            string text;
            if (apiTexts.TryGetValue(retCode, out text))
            {
                return text + " (" + retCode + ")";
            }
            return "Server error (" + retCode + ")";
        }

        /// <summary>
        /// Text of the errorCode a row of an admin reply carries.
        /// </summary>
        public static string GetApiWarningStr(int rowErrorCode)
        {
            return GetApiErrorText(rowErrorCode);
        }
    }
}
