/*
 * Sends a string body as a UTF-8 encoded HTTP POST, optionally with network credentials, and
 * returns the full response body as a string. The three-argument overload passes empty
 * credentials, so no credentials are attached.
 */
using System;
using System.Text;
using System.IO;
using System.Net;

namespace VelroVo.Classes
{
    public class HttpHelper
    {
        public static string HttpPostRequest(string url, string content, string contentType, string userName, string password)
        {
            HttpWebRequest req = WebRequest.Create(new Uri(url)) as HttpWebRequest;

            req.Method = "POST";
            req.ContentType = contentType;

            // An empty user name means no credentials are set, and the password is then ignored.
            if (userName != "")
            {
                req.Credentials = new NetworkCredential(userName, password);
            }

            byte[] mydata = Encoding.UTF8.GetBytes(content);
            // The length is the UTF-8 byte count, not the character count: "é" is one character
            // but two bytes.
            req.ContentLength = mydata.Length;

            // The body is written and the stream closed before GetResponse is called.
            using (Stream stream = req.GetRequestStream())
            {
                stream.Write(mydata, 0, mydata.Length);
            }

            String responseString = null;
            using (HttpWebResponse response = req.GetResponse() as HttpWebResponse)
            {
                StreamReader sr = new StreamReader(response.GetResponseStream());
                responseString = sr.ReadToEnd();
            }

            return responseString;

        }

        public static string HttpPostRequest(string weFulfillItSubmitUrl, string xmlRequest, string contentType)
        {
            return HttpPostRequest(weFulfillItSubmitUrl, xmlRequest, contentType, "", "");
        }

    }
}
