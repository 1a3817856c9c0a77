/*
 * Checks that the service host answers SOAP calls, starting it with the start script when nothing
 * answers and stopping it afterwards only in that case. Post sends a SOAP 1.1 envelope and returns
 * the reply body, faults included, or null when no connection is made; the test polls with it
 * until the host is up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>The started service (scripts/start) answers SOAP at WebServiceEx.asmx. In the collection
    /// of the other tests, so that the label service stand-in it starts is not started twice.</summary>
    [Collection("db")]
    public class SoapHostTests
    {
        private const string Url = "http://127.0.0.1:8080/WebServiceEx.asmx";

        [Fact]
        public void Service_AnswersBySoap()
        {
            // A null answer means nothing listens at Url, so this test owns the host for its run.
            bool started = Post("GetCurrDateTime", "") == null;
            if (started) Run("scripts/start");
            try
            {
                string answer = null;
                // Gives a starting host up to 60 tries, one second apart.
                for (int i = 0; i < 60 && answer == null; i++)
                {
                    answer = Post("GetCurrDateTime", "");
                    if (answer == null) System.Threading.Thread.Sleep(1000);
                }
                Assert.NotNull(answer);
                Assert.Contains("<GetCurrDateTimeResult>" + DateTime.Now.ToString("yyyy-MM-dd"), answer);

                // Web methods that asked the host for a transaction are reachable too.
                Assert.Contains("SyUserEx_ChangePasswordResponse", Post("SyUserEx_ChangePassword", "<strLoginID>i11-none</strLoginID><strNewPassword>x</strNewPassword>"));
                // The unknown-order fault still comes back as a body, not null, because Post reads
                // fault replies.
                Assert.Contains("工单不存在", Post("OperationManager_BarcodeChangeWO1", "<inorder>i11-none</inorder><internalCode>i11-none</internalCode>"));
            }
            finally
            {
                // Stops only a host this test started, leaving one that was already running.
                if (started) Run("-c \"source scripts/common.sh && stop_service\"");
            }
        }

        private static void Run(string arguments)
        {
            // Runs bash with DatabaseFixture.Root as working directory and blocks until the script
            // ends.
            Process.Start(new ProcessStartInfo("bash", arguments) { UseShellExecute = false, WorkingDirectory = DatabaseFixture.Root }).WaitForExit();
        }

        /// <summary>Posts a SOAP 1.1 call and answers the reply (a fault too); null when the service does not answer.</summary>
        internal static string Post(string method, string body)
        {
            // The method element sits in the tempuri.org namespace, the same one the SOAPAction
            // header names.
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
            catch (WebException e) when (e.Response != null)
            {
                // An HTTP error that carries a response, such as a SOAP fault, still yields its
                // body.
                using (StreamReader reader = new StreamReader(e.Response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException)
            {
                // No response at all, such as a refused connection, yields null.
                return null;
            }
        }
    }
}
