// Stand-in for UnityEngine (Unity engine): WWW, loading file:// and http(s) URLs on a background thread.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly string mUrl;
        volatile bool mIsDone;
        string mError;
        byte[] mBytes = new byte[0];

        public WWW(string url)
        {
            mUrl = url;
            new Thread(Load) { IsBackground = true }.Start();
        }

        public string url { get { return mUrl; } }
        public bool isDone { get { return mIsDone; } }
        public string error { get { return mError; } }
        public byte[] bytes { get { return mBytes; } }

        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(mBytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        // A new texture of the image's size (8x8 when the data is no PNG or JPEG, as Unity does).
        public Texture2D texture
        {
            get
            {
                var texture = new Texture2D(8, 8);
                texture.LoadImage(mBytes);
                return texture;
            }
        }

        void Load()
        {
            try
            {
                using (var client = new WebClient())
                {
                    mBytes = client.DownloadData(mUrl);
                }
            }
            catch (Exception e)
            {
                var response = (e as WebException)?.Response as HttpWebResponse;
                mError = response != null ? (int)response.StatusCode + " " + response.StatusDescription : e.Message;
            }
            mIsDone = true;
        }

        // Nothing native to release: the loading thread ends on its own.
        public void Dispose()
        {
        }

        // Form encoding: space as '+', other reserved characters as %XX of their UTF-8 bytes.
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }
    }
}
