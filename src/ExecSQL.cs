/*
 * Sends one request to the web service and keeps the outcome for the caller to read. The
 * constructor stores the request body and two query values. getrs or getstring then posts them and
 * splits the reply on LormeLor.CHAR6. When the first part is "OK", they take the "dtb1" entry from
 * LormeLor.getResult, as a Garvedor.XDataTable in getrs or as text in getstring. The outcome is
 * read afterwards through res, xdt, rs and network, which hold false, null, "" and "" until one of
 * the two methods has run.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDA_Bind
{
    /// <summary>
    /// 访问web服务
    /// </summary>
    internal class ExecSQL
    {
        /// <summary>
        /// Set by getrs and getstring: true only when the post succeeded and the reply's first part
        /// was "OK".
        /// </summary>
        private bool m_res = false;

        private string m_data = "";

        private string m_processType = "";

        private string m_actionType = "";

        /// <summary>
        /// xml节点
        /// </summary>
        private Garvedor.XDataTable m_xdt = null;

        /// <summary>
        /// Filled only by getstring, from the "dtb1" entry turned to text; getrs leaves it as it
        /// is.
        /// </summary>
        private string m_rs = "";

        /// <summary>
        /// 请求地址及数据
        /// </summary>
        public string aurl = "";


        /// <summary>
        /// 网路标识
        /// </summary>
        public string m_network = "";

        /// <summary>
        /// 访问web服务
        /// </summary>
        /// <param name="data">访问数据</param>
        /// <param name="processType">参数1</param>
        /// <param name="actionType">参数2</param>
        public ExecSQL(string data, string processType, string actionType)
        {
            m_actionType = actionType;
            m_data = data;
            m_processType = processType;
        }
        /// <summary>
        /// 网路标识
        /// </summary>
        public string network
        {
            get
            {
                return m_network;
            }
        }
        /// <summary>
        /// 访问类型
        /// </summary>
        public string actionType
        {
            get
            {
                return m_actionType;
            }
        }

        /// <summary>
        /// 访问结果
        /// </summary>
        public bool res
        {
            get
            {
                return m_res;
            }
        }

        /// <summary>
        /// 返回的record集
        /// </summary>
        public string rs
        {
            get
            {
                return m_rs;
            }
        }

        /// <summary>
        /// 返回的xdt节点
        /// </summary>
        public Garvedor.XDataTable xdt
        {
            get
            {
                return m_xdt;
            }
        }
        /// <summary>
        /// 访问服务器获得相应
        /// </summary>
        public void getrs()
        {
 
            string res_RECORD_SET;
            string[] res_BODY_PARTS;
            AjaxClient ajaxClient1 = new AjaxClient();
            // The two values are appended as query parameters: processType "a" and actionType "b"
            // give GetUrl() followed by "processType=a&actionType=b". The data goes in the post
            // body, not in the URL.
            string url = LormeLor.GetUrl()+ "processType=" + m_processType + "&actionType=" + m_actionType;
            string requestData = m_data;
          
            // aurl keeps the URL and body joined into one string, and it is stored even if the
            // post then fails.
            aurl = url + requestData;
            if (ajaxClient1.loadPost(url, requestData))
            {
                res_RECORD_SET = ajaxClient1.convertResponseText(ajaxClient1.getResponseText(), ajaxClient1.getCharset());
                // Split always returns at least one element, so index 0 exists even when the reply
                // holds no separator; in that case the whole reply is compared with "OK".
                res_BODY_PARTS = res_RECORD_SET.Split(LormeLor.CHAR6);
                if (res_BODY_PARTS[0] == "OK")
                {
                    Dictionary<string, object> snl = LormeLor.getResult(res_BODY_PARTS);
                    // The cast requires "dtb1" to hold a Garvedor.XDataTable; m_res becomes true
                    // only after it succeeds.
                    m_xdt = (Garvedor.XDataTable)snl["dtb1"];
                    m_res = true;
                }
                else
                {
                    // On a non-OK reply m_xdt keeps whatever an earlier call stored, so callers
                    // should check res before reading xdt.
                    m_res = false;
                }
            }
            else
            {
                // A failed post resets the result, so a reused instance does not report an
                // earlier success.
                m_res = false;
                // Only this value is ever assigned to m_network in this class; a later successful
                // call does not change it back.
                m_network = "0";
                LormeLor.ShowMessage("网络尚未准备好,请检查网络连接");
            }
        }

        //获得上传结果
        public void getstring()
        {
            string res_RECORD_SET;
            string[] res_BODY_PARTS;
            AjaxClient ajaxClient1 = new AjaxClient();
            string url = LormeLor.GetUrl()  + "processType=" + m_processType + "&actionType=" + m_actionType;
            string requestData = m_data;
         
            aurl = url + requestData;
            var flag = ajaxClient1.loadPost(url, requestData);

            if (flag)
            {
                res_RECORD_SET = ajaxClient1.convertResponseText(ajaxClient1.getResponseText(), ajaxClient1.getCharset());
                res_BODY_PARTS = res_RECORD_SET.Split(LormeLor.CHAR6);
                if (res_BODY_PARTS[0] == "OK")
                {
                    Dictionary<string, object> snl = LormeLor.getResult(res_BODY_PARTS);
                    // Reads the same "dtb1" key as getrs, but keeps its text form in m_rs instead
                    // of casting it to a table.
                    m_rs = snl["dtb1"].ToString();
                    m_res = true;
                }
                else
                {
                    m_res = false;
                }
             
            }
            else
            {
                // As in getrs, the result is reset on a network failure, so res is false
                // whenever the post fails.
                m_res = false;
                m_network = "0";
                LormeLor.ShowMessage("网络尚未准备好,请检查网络连接");
            }

        }
    }
}
