using System;
using System.Data;
using System.Net;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using skinLibrary;
namespace GoodsSystem
{
    public partial class Form1 : skinBaseForm
    {
        public partial class FullWebBrowserCookie
        {
            /// <summary>
            /// Returns normally when granted; otherwise Demand throws a SecurityException.
            /// </summary>
            private static void DemandWebPermission(Uri uri)
            {
                // This runs first so that a null uri fails with ArgumentNullException before
                // IsFile is read.
                string text = UriToString(uri);
                if (uri.IsFile)
                {
                    string localPath = uri.LocalPath;
                    new FileIOPermission(FileIOPermissionAccess.Read, localPath).Demand();
                }
                else
                {
                    new WebPermission(NetworkAccess.Connect, text).Demand();
                }
            }
            private static string UriToString(Uri uri)
            {
                if (uri == null)
                {
                    throw new ArgumentNullException("uri");
                }
                // A relative Uri can only yield SerializationInfoString from GetComponents, so
                // AbsoluteUri is asked for only when the address is absolute.
                UriComponents uriComponents = uri.IsAbsoluteUri ? UriComponents.AbsoluteUri : UriComponents.SerializationInfoString;
                // The 2083 passed here is only the builder's starting capacity, so a longer
                // address is still returned whole rather than cut short.
                return new StringBuilder(uri.GetComponents(uriComponents, UriFormat.SafeUnescaped), 2083).ToString();
            }
        }
        private class ThreadArgs
        {
            public object Input;
            public object Context;
        }
        private delegate void btnNoUpdateCompleteThread();
        private delegate void btnUpdateCompleteThread();
        private delegate void btnUpdateEndThread();
        private delegate void DelegateCompleteThread();
        private delegate void DelegateError(string msg);
        private delegate void DelegateMfCompleteThread();
        private delegate void DelegateMfError(string msg);
        private delegate void DelegateMfSetData(string itemdata);
        private delegate void DelegateSetData(string itemdata);
        private delegate void DelegateTaoCiCompleteThread();
        private delegate void DelegateTaoCiError(string msg);
        private delegate void DelegateTaoCiSetData(string itemdata);
        private delegate void MySetData(DataTable dt);
        private delegate void MySetEnd();
        private delegate void MySetGetZtc(string tmp);
        private delegate void MySetMfData(DataTable dt);
        private delegate void MySetTaoCiData(DataTable dt);
        private delegate void MyYzsTaoCiData(DataTable dt);
        private delegate void MyBindDataSome(DataTable dt, DataGridView dgv);
        private delegate void CkUpdateCompleteThread();
    }
}
