/*
 * Collects the bytes of a web response; GetContent returns the body as UTF-8 text.
 */
using System.IO;
using UnityEngine.Networking;

namespace CalbeTor
{
    public class DownloadHandlerJson : DownloadHandlerScript
    {
        readonly MemoryStream received = new MemoryStream();

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            received.Write(data, 0, dataLength);
            return true;
        }

        protected override byte[] GetData()
        {
            return received.ToArray();
        }

        public static string GetContent(UnityWebRequest request)
        {
            return request.downloadHandler.text;
        }
    }
}
