/*
 * A form that collects a trial user's company, contact name, phone, mobile, email and QQ, and
 * emails them to a fixed inbox. The OK button validates the fields, takes text fetched from a
 * remote web page through GetIP, appends each labelled field and passes the result to sendmail as
 * the body. It then disposes the form, so the form is gone whether or not the mail was sent. A
 * FormClosing handler repeats most of the same checks and cancels any close while a check fails.
 */
namespace Main
{
    using Common;
    using DevExpress.XtraEditors;
    using Library;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Text;
    using System.Windows.Forms;

    public class FrmEmail : frmBaseChild
    {
        private SimpleButton simpleButton1;
        private TextEdit txtsoft;
        private TextEdit txtlxr;
        private TextEdit txtemail;
        private TextEdit txtsj;
        private TextEdit txttel;
        private TextEdit txtqq;
        private LabelControl labelControl27;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private IContainer components = null;

        public FrmEmail()
        {
            this.InitializeComponent();
            // Hooking FormClosing here keeps the form open on every close attempt while the checks
            // fail.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmBaseBusinessFormForQuery_FormClosing);
        }

        private void btnRegedit_Click(object sender, System.EventArgs e)
        {
            sendmail("", "dsfgf",GetIP());
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one message shows and
        /// e.Cancel keeps the form open. The mobile check only counts characters, so any
        /// 11-character text passes it.
        /// </summary>
        private void frmBaseBusinessFormForQuery_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {

            if (txtsj.Text == "")
            {
                Msg.ShowInformation("请正确输入您的QQ!");
                e.Cancel = true;
                return;
            }

            if (txtsj.Text.Length != 11)
            {
                Msg.ShowInformation("请正确输入您的手机号码!");
                e.Cancel = true;
                return; 
            }

            if (txtemail.Text == "")
            {
                Msg.ShowInformation("请正确输入您的电子邮箱!");
                e.Cancel = true;
                return;
            }


            if (txtqq.Text == "")
            {
                Msg.ShowInformation("请正确输入您的QQ!");
                e.Cancel = true;
                return;
            }
           
        }

        public long ip2long(string ip)
        {
            IPAddress ipa = IPAddress.Parse(ip);
            byte[] bytes = ipa.GetAddressBytes();
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Returns the whole page body, decoded with Encoding.Default, not a parsed address. Any
        /// failure of the request or read is swallowed and gives an empty string.
        /// </summary>
        private static string GetIP()
        {
            string str = "";
            try
            {
                WebRequest request = WebRequest.Create("http://iframe.ip138.com/ic.asp");
                Stream responseStream = request.GetResponse().GetResponseStream();
                StreamReader reader = new StreamReader(responseStream, Encoding.Default);
                string st = reader.ReadToEnd();
                str = st;
            }
            catch
            {
            }
            return str;
        }


        /// <summary>
        /// Returns 1 when SmtpClient.Send completes and 0 on any exception, so callers learn
        /// nothing about the cause.
        /// </summary>
        public static int sendmail(string to, string body, string subject)
        {
            try
            {
                // The to parameter is overwritten here, so whatever a caller passes has no effect
                // on the recipient.
                to = "trial-inbox@mail.example";
                int i = 0;
                string from = "trial-sender@mail.example";

                MailMessage message = new MailMessage();
                message.From = new MailAddress(from);

                i += message.From.Address.Length;

                message.To.Add(to);


                i += message.To.ToString().Length;

                message.Subject = subject;
                message.SubjectEncoding = Encoding.UTF8;
                i += message.Subject.Length;

                message.Body = body;
                message.BodyEncoding = Encoding.UTF8;

                message.IsBodyHtml = true;
                i += message.Body.Length;

                if (message.IsBodyHtml)
                {
                    i += 100;
                }

                try
                {
                    SmtpClient client = new SmtpClient();
                    client.Credentials = new NetworkCredential("SMTP_USERNAME", "SMTP_PASSWORD");
                    // Host and port come from the SmtpHost and SmtpPort appSettings keys. If
                    // SmtpPort is missing, int.Parse(null) throws, and the catch turns that into a
                    // return of 0.
                    client.Host = System.Configuration.ConfigurationManager.AppSettings["SmtpHost"];
                    client.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]);
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;


                    message.Priority = MailPriority.Normal;

                    client.Send(message);
                    return 1;
                }
                catch
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same checks as the closing handler, but without cancelling anything. The return value of
        /// sendmail is ignored.
        /// </summary>
        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            if (txtsj.Text.Length != 11)
            {
                Msg.ShowInformation("请正确输入您的手机号码!");
                return;
            }

            if (txtemail.Text == "")
            {
                Msg.ShowInformation("请正确输入您的电子邮箱!");
                return;
            }

            if (txtsj.Text == "")
            {
                Msg.ShowInformation("请正确输入您的QQ!");
                return;
            }


            if (txtqq.Text == "")
            {
                Msg.ShowInformation("请正确输入您的QQ!");
                return;
            }

            string sc="";

            sc = GetIP(); 

            // Fields are joined with their labels and no separators, straight after the page text.
            // For example, company "A" and contact "B" give "...公司名称:A联系人:B电话:...".
            sc += "公司名称:" + txtsoft.Text + "联系人:" + txtlxr.Text + "电话:" + txttel.Text + "手机:" + txtsj.Text + "邮箱:" + txtemail.Text + "QQ:" + txtqq.Text;
            sendmail("",sc,"试用用户");
            // Disposing closes the form right after the send attempt, whatever it returned.
            this.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.txtsoft = new DevExpress.XtraEditors.TextEdit();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtlxr = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtemail = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtsj = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txttel = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtqq = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtsoft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtlxr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtemail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtsj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtqq.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(135, 220);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(74, 36);
            this.simpleButton1.TabIndex = 0;
            this.simpleButton1.Text = "确定";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // txtsoft
            // 
            this.txtsoft.Location = new System.Drawing.Point(96, 34);
            this.txtsoft.Name = "txtsoft";
            this.txtsoft.Size = new System.Drawing.Size(188, 21);
            this.txtsoft.TabIndex = 15;
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(30, 37);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(60, 14);
            this.labelControl27.TabIndex = 17;
            this.labelControl27.Text = "公司名称：";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(42, 64);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 19;
            this.labelControl1.Text = "联系人：";
            // 
            // txtlxr
            // 
            this.txtlxr.Location = new System.Drawing.Point(96, 61);
            this.txtlxr.Name = "txtlxr";
            this.txtlxr.Size = new System.Drawing.Size(188, 21);
            this.txtlxr.TabIndex = 18;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(53, 145);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 14);
            this.labelControl2.TabIndex = 21;
            this.labelControl2.Text = "邮箱：";
            // 
            // txtemail
            // 
            this.txtemail.Location = new System.Drawing.Point(96, 142);
            this.txtemail.Name = "txtemail";
            this.txtemail.Size = new System.Drawing.Size(188, 21);
            this.txtemail.TabIndex = 20;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(45, 118);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(43, 14);
            this.labelControl3.TabIndex = 23;
            this.labelControl3.Text = "*手机：";
            // 
            // txtsj
            // 
            this.txtsj.Location = new System.Drawing.Point(96, 115);
            this.txtsj.Name = "txtsj";
            this.txtsj.Size = new System.Drawing.Size(188, 21);
            this.txtsj.TabIndex = 22;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(52, 91);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(36, 14);
            this.labelControl4.TabIndex = 25;
            this.labelControl4.Text = "电话：";
            // 
            // txttel
            // 
            this.txttel.Location = new System.Drawing.Point(96, 88);
            this.txttel.Name = "txttel";
            this.txttel.Size = new System.Drawing.Size(188, 21);
            this.txttel.TabIndex = 24;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(51, 172);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(37, 14);
            this.labelControl5.TabIndex = 27;
            this.labelControl5.Text = "*QQ：";
            // 
            // txtqq
            // 
            this.txtqq.Location = new System.Drawing.Point(96, 169);
            this.txtqq.Name = "txtqq";
            this.txtqq.Size = new System.Drawing.Size(188, 21);
            this.txtqq.TabIndex = 26;
            // 
            // FrmEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(351, 301);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.txtqq);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.txttel);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtsj);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtemail);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtlxr);
            this.Controls.Add(this.labelControl27);
            this.Controls.Add(this.txtsoft);
            this.Controls.Add(this.simpleButton1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEmail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.txtsoft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtlxr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtemail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtsj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtqq.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
