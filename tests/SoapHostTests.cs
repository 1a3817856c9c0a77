using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>The started service (scripts/start) answers SOAP at WebServiceEx.asmx.</summary>
    public class SoapHostTests
    {
        private const string Url = "http://127.0.0.1:8080/WebServiceEx.asmx";

        [Fact]
        public void GetCurrDateTime_AnswersBySoap()
        {
            if (Post("GetCurrDateTime", "") == null)
            {
                Process start = Process.Start(new ProcessStartInfo("bash", Path.Combine(DatabaseFixture.Root, "scripts", "start")) { UseShellExecute = false });
                start.WaitForExit();
            }
            string answer = null;
            for (int i = 0; i < 60 && answer == null; i++)
            {
                answer = Post("GetCurrDateTime", "");
                if (answer == null) System.Threading.Thread.Sleep(1000);
            }
            Assert.NotNull(answer);
            Assert.Contains("<GetCurrDateTimeResult>" + DateTime.Now.ToString("yyyy-MM-dd"), answer);
        }

        /// <summary>Posts a SOAP 1.1 call; null when the service does not answer.</summary>
        internal static string Post(string method, string body)
        {
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + body + "</" + method + "></soap:Body></soap:Envelope>";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            request.Timeout = 120000;
            byte[] data = Encoding.UTF8.GetBytes(envelope);
            try
            {
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }
}
