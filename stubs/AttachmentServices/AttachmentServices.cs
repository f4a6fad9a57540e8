using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;

namespace Utility
{
    /// <summary>
    /// Stand-in for the Windows attachment manager (shell coclass AttachmentServices) written for this
    /// project: there is no antivirus engine to hand a file to here, so Save answers as the attachment
    /// manager does for a clean file (S_OK), or ERROR_FILE_NOT_FOUND when the file is missing.
    /// The client (AntiVirusUtility.Scan) casts the new object to its own IAttachmentExecute, as it would
    /// ask a COM object for that interface; this assembly cannot name that type (the client references
    /// it), so the object is a proxy that answers to it and takes its calls by name.
    /// </summary>
    [AttachmentExecuteProxy]
    public class AttachmentServices : ContextBoundObject
    {
    }

    /// <summary>Makes each new AttachmentServices the proxy below.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class AttachmentExecuteProxyAttribute : ProxyAttribute
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            return (MarshalByRefObject)new AttachmentExecute(serverType).GetTransparentProxy();
        }
    }

    /// <summary>The IAttachmentExecute calls the client makes: SetLocalPath, Save, ClearClientState; the others answer S_OK.</summary>
    internal sealed class AttachmentExecute : RealProxy, IRemotingTypeInfo
    {
        private const int S_OK = 0;
        private const int ERROR_FILE_NOT_FOUND = unchecked((int)0x80070002);

        private string localPath;

        public AttachmentExecute(Type serverType) : base(serverType) { }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.Name == "IAttachmentExecute" || fromType.IsAssignableFrom(typeof(AttachmentServices));
        }

        public override IMessage Invoke(IMessage msg)
        {
            var construction = msg as IConstructionCallMessage;
            if (construction != null)
            {
                return EnterpriseServicesHelper.CreateConstructionReturnMessage(construction, (MarshalByRefObject)GetTransparentProxy());
            }
            var call = (IMethodCallMessage)msg;
            object result = ((MethodInfo)call.MethodBase).ReturnType == typeof(void) ? null : (object)S_OK;
            switch (call.MethodName)
            {
                case "SetLocalPath": localPath = (string)call.Args[0]; break;
                case "Save": result = localPath != null && File.Exists(localPath) ? S_OK : ERROR_FILE_NOT_FOUND; break;
                case "ClearClientState": localPath = null; break;
            }
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
