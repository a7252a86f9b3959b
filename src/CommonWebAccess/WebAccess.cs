/*
 * Sends form fields as an HTTP POST and returns the reply as text, using Shift_JIS both to encode
 * field values and to decode the response. The body is built in a memory buffer first, so its
 * exact length can be set as Content-Length before the request stream is opened. Errors while
 * getting the response give null instead of an exception.
 */
using System.Collections;
using System.Text;
using System.IO;
using System.Net;
using System.Web;
using System.Windows.Forms;

namespace CommonWebAccess
{
    class WebAccess
    {
        public static string PostHtml(string url, Hashtable hshKeyValue)
        {
            string html = "";
            System.Text.Encoding enc = Encoding.GetEncoding("shift_jis");

            MemoryStream memPostData = new MemoryStream();
            foreach (string key in hshKeyValue.Keys)
            {
                // Every pair starts with an ampersand, so the body also begins with one, and keys
                // are written as plain ASCII without URL encoding.
                string sData = "&" + key + "=";
                byte[] bytData = System.Text.Encoding.ASCII.GetBytes(sData);
                memPostData.Write(bytData, 0, bytData.Length);
                // string.Concat turns a null value into an empty string; for key a and value x y,
                // the pair written is &a=x+y.
                sData = System.Web.HttpUtility.UrlEncode(string.Concat(hshKeyValue[key]), enc);
                bytData = System.Text.Encoding.ASCII.GetBytes(sData);
                memPostData.Write(bytData, 0, bytData.Length);
            }

            WebRequest req = WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = memPostData.Length;

            Stream reqStream = req.GetRequestStream();
            try
            {
                reqStream.Write(memPostData.ToArray(), 0, (int)memPostData.Length);
            }
            finally
            {
                reqStream.Close();
            }

            WebResponse res = null;
            try
            {
                res = req.GetResponse();
            }
            catch
            {
                // Any exception from GetResponse ends here, including a WebException from an error
                // HTTP status.
                return null;
            }

            if (res == null)
            {
                return null;
            }

            Stream resStream = res.GetResponseStream();
            StreamReader sr = new StreamReader(resStream, enc);
            try
            {
                html = sr.ReadToEnd();
            }
            finally
            {
                sr.Close();
            }

            return html;
        }

    }
}
