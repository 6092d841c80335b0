// Stand-in for UnityEngine.Networking.DownloadHandler and DownloadHandlerScript: UnityWebRequest
// hands the reply body to ReceiveData and then calls CompleteContent; text comes from
// GetText (GetData as UTF-8). A DownloadHandlerScript subclass overrides these to
// keep the bytes itself.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal DownloadHandler() { }

        public string text { get { return GetText(); } }

        protected virtual byte[] GetData() { return null; }

        protected virtual string GetText()
        {
            byte[] bytes = GetData();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        protected virtual bool ReceiveData(byte[] data, int dataLength) { return true; }

        protected virtual void CompleteContent() { }

        internal void Receive(byte[] body) { ReceiveData(body, body.Length); }

        internal void Complete()
        {
            CompleteContent();
        }
    }

    public class DownloadHandlerScript : DownloadHandler
    {
        public DownloadHandlerScript() { }
    }
}
