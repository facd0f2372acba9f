/*
 * Sends one blocking HTTP request through an MSXML2 XMLHTTP object and keeps its outcome for later
 * reads. load opens the request synchronously, then status waits for the request to finish and
 * stores either the raw body or the parsed XML, and then load records the response charset. A
 * caller reads the raw body with getResponseText and turns it into a string with
 * convertResponseText, passing getCharset. The three timestamps mark when load began, when status
 * began, and when a 200 reply arrived.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace PDA_Bind
{
    class AjaxClient
    {
        public DateTime m_startTime;
        public DateTime m_statusStartTime;
        public DateTime m_statusEndTime;

        private object responseText = null;
        private object responseXML = null;
        private string charset = null;

        public bool loadGet(string url)
        {
            return load(url, "GET");
        }

        public bool loadPost(string url, string data)
        {
            return load(url, "POST", data);
        }
        public bool load(string url, string method, string data="", string returnType="text", string user="", string password="")
        {
            try
            {
                m_startTime = DateTime.Now;
                MSXML2.XMLHTTP http = new MSXML2.XMLHTTPClass();
                string mUrl = url;
                if (method.Equals("GET"))
                {
                    // For GET the data goes into a query string: url "p" with data "x=1" becomes
                    // "p?x=1", and empty data leaves the URL unchanged.
                    if (data.Length > 0)
                    {
                        mUrl = url + "?" + data;
                    }
                    http.open(method, mUrl, false, user, password);
                    http.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                    http.send(null);
                }
                else
                {
                    http.open(method, url, false, user, password);
                    http.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                    http.send(data);
                }
                if (status(http, returnType))
                {
                    string contentType = http.getResponseHeader("Content-Type");
                    // Substring skips the 8 characters of "charset=", so "text/xml; charset=GBK"
                    // gives "GBK"; a header with no charset, or one with it at index 0, falls back
                    // to UTF-8.
                    int charsetIndex = contentType.IndexOf("charset");
                    if (charsetIndex > 0)
                    {
                        charset = contentType.Substring(charsetIndex + 8);
                    }
                    else
                    {
                        charset = "UTF-8";
                    }
                    http = null;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public string getCharset()
        {
            if (0 == charset.Length)
            {
                charset = "UTF-8";
            }
            return charset;
        }

        public object getResponseText()
        {
            return responseText;
        }

        public object getResponseXML()
        {
            return responseXML;
        }

        private bool status(MSXML2.XMLHTTP http, string returnType)
        {
            m_statusStartTime = DateTime.Now;
            // The loop pumps the UI message queue until readyState passes 3. After that only state
            // 4 with status 200 stores a response, and any other status returns false and leaves
            // the previously stored values in place.
            while (http.readyState <= 3)
            {
                Application.DoEvents();
                continue;
            }
            if (http.readyState == 4)
            {
                if (http.status == 200)
                {
                    m_statusEndTime = DateTime.Now;
                    if (returnType.Equals("text"))
                    {
                        // Stores the raw body as an object holding bytes; convertResponseText
                        // casts it back to byte[] and decodes it with the given charset.
                        responseText = http.responseBody;
                    }
                    else
                    {
                        responseXML = http.responseXML;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public string convertResponseText(object fileContent, string charset)
        {
            string result;
            byte[] byteArray = (byte[])fileContent;
            Encoding encode = Encoding.GetEncoding(charset);
            result = encode.GetString(byteArray, 0, byteArray.Length);
            return result;
        }
    }
}
