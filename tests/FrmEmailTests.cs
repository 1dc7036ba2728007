/*
 * Checks that the registration form mails what was typed, using a small SMTP responder on loopback
 * port 2526. The responder accepts one connection, answers every command with a success code and
 * keeps the lines sent after DATA. The test fills the form's private text boxes, calls its click
 * handler by reflection and waits up to five seconds for the mail. It then decodes the body as
 * base64 from the first blank line onward.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Main;
using Xunit;

namespace Tests
{
    public class FrmEmailTests
    {
        /// <summary>Receives one mail on the port App.config names and returns its data.</summary>
        static async Task<string> ReceiveOneMail(TcpListener listener)
        {
            // Only one client is accepted. The reply loop ends on QUIT or when the client closes
            // the stream and ReadLine returns null.
            using (var client = await listener.AcceptTcpClientAsync())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                var data = new StringBuilder();
                writer.WriteLine("220 ready");
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    // Lines up to the lone dot are kept as the message, headers included.
                    // Afterwards line holds the dot, so the reply written below is 250 for the
                    // whole message.
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go");
                        while ((line = reader.ReadLine()) != ".") data.AppendLine(line);
                    }
                    writer.WriteLine(line.StartsWith("QUIT") ? "221 bye" : "250 ok");
                    if (line.StartsWith("QUIT")) break;
                }
                return data.ToString();
            }
        }

        [Fact]
        public void RegistrationIsMailedToTheConfiguredServer()
        {
            // Listening starts before the click so the send finds the port open, and the accept
            // runs inside the task returned below.
            var listener = new TcpListener(IPAddress.Loopback, 2526);
            listener.Start();
            var mail = ReceiveOneMail(listener);
            var form = new FrmEmail();
            foreach (var f in new[] { "txtsoft=ACME", "txtlxr=Zhang", "txtsj=13800000001", "txtemail=z@example.com", "txtqq=123456" })
            {
                var p = f.Split('=');
                ((Control)typeof(FrmEmail).GetField(p[0], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text = p[1];
            }
            typeof(FrmEmail).GetMethod("simpleButton1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.True(mail.Wait(5000));
            listener.Stop();
            string data = mail.Result;
            // Text after the first blank line, where the headers end, has its line breaks removed
            // and is decoded from base64 as UTF-8.
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(data.Substring(data.IndexOf("\n\n")).Replace("\n", "")));
            Assert.Contains("To: trial-inbox@mail.example", data);
            Assert.Contains("公司名称:ACME联系人:Zhang", body);
            Assert.Contains("手机:13800000001邮箱:z@example.comQQ:123456", body);
            // Sending also closes the form, which leaves it disposed.
            Assert.True(form.IsDisposed);
        }
    }
}
