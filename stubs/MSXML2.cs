// Stand-in for the Windows COM library MSXML2 (XMLHTTP), which does not exist under Mono.
// It holds only the members AjaxClient calls and does a real synchronous HTTP request
// through the framework's HttpWebRequest.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace MSXML2
{
    public interface XMLHTTP
    {
        void open(string method, string url, bool async, string user, string password);
        void setRequestHeader(string header, string value);
        void send(object body);
        int readyState { get; }
        int status { get; }
        object responseBody { get; }
        object responseXML { get; }
        string getResponseHeader(string header);
    }

    public class XMLHTTPClass : XMLHTTP
    {
        private HttpWebRequest request;
        private WebHeaderCollection responseHeaders = new WebHeaderCollection();
        private byte[] body = new byte[0];

        public int readyState { get; private set; }

        public int status { get; private set; }

        public object responseBody
        {
            get { return body; }
        }

        public object responseXML
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(Encoding.UTF8.GetString(body));
                }
                catch (XmlException)
                {
                    // Like XMLHTTP, a reply that is not XML gives an empty document.
                }
                return doc;
            }
        }

        /// <summary>
        /// async is ignored here, and send always blocks until the whole reply is read. MSXML2
        /// XMLHTTP instead returns from send at once when async is true.
        /// </summary>
        public void open(string method, string url, bool async, string user, string password)
        {
            request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (!string.IsNullOrEmpty(user))
            {
                request.Credentials = new NetworkCredential(user, password);
            }
            readyState = 1;
        }

        public void setRequestHeader(string header, string value)
        {
            if (string.Equals(header, "Content-Type", StringComparison.OrdinalIgnoreCase))
            {
                request.ContentType = value;
            }
            else
            {
                request.Headers[header] = value;
            }
        }

        public void send(object body)
        {
            if (body != null)
            {
                // The body goes out as the UTF-8 text of ToString(), so a byte array is sent as
                // its type name. XMLHTTP sends a byte array as raw bytes.
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                response = ex.Response as HttpWebResponse;
                if (response == null)
                {
                    throw;
                }
            }
            using (response)
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                this.body = copy.ToArray();
                status = (int)response.StatusCode;
                responseHeaders = response.Headers;
            }
            readyState = 4;
        }

        public string getResponseHeader(string header)
        {
            return responseHeaders[header];
        }
    }
}
