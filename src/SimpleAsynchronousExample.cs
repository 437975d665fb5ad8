/*
 * Mails the skin-seed data file over SMTP without blocking. SendMessage builds a UTF-8 message and
 * attaches the file at DataManager_SkinSeed.fileName with its file timestamps. It then registers
 * the caller's handler and a disposal handler on SendCompleted and starts SendAsync with a string
 * user state. SendCompletedCallback is a handler that logs cancellation or error using that user
 * state and sets mailSent.
 */
using System; 
using System.Net; 
using System.Net.Mail; 
using System.Net.Mime; 
using System.ComponentModel; 
using System.Security.Cryptography.X509Certificates; 
using System.IO; 
using UnityEngine;

public class SimpleAsynchronousExample
{

    // 函数作为参数传入其他函数，在.net 2.0中采用基于Event的异步编程方式。 
    public static void SendMessage(SendCompletedEventHandler callback)
    {
        // The mail is sent through this SMTP host with fixed credentials; the settings MAIL_HOST and
        // MAIL_PORT point it at another server.
        string emailHost = Environment.GetEnvironmentVariable("MAIL_HOST") ?? "smtp.163.com";
        // int.Parse throws when MAIL_PORT holds non-numeric text, before any message is built.
        SmtpClient client = new SmtpClient(emailHost, int.Parse(Environment.GetEnvironmentVariable("MAIL_PORT") ?? "25"));
        MailAddress fromAddress = new MailAddress("sender@mail.example", "Skin Editor", System.Text.Encoding.UTF8);
        MailAddress toAddress = new MailAddress("recipient@mail.example");
        client.Credentials = new NetworkCredential("sender@mail.example", "YOUR_SMTP_PASSWORD");
        MailMessage message = new MailMessage(fromAddress, toAddress);
        message.Body = "~请看附件";
        message.Body += System.Environment.NewLine;
        message.BodyEncoding = System.Text.Encoding.UTF8;
        message.Subject = "钻地小子 地图片断种子表";
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        // Event handlers run in subscription order, so the caller's handler sees the message
        // before the disposal handler below releases it.
        client.SendCompleted += new SendCompletedEventHandler(callback);
        // The message and the client are disposed only after completion, since SendAsync still uses
        // them until then.
        client.SendCompleted += (sender, e) => { message.Dispose(); client.Dispose(); };
        //添加附件 
        string sPath = DataManager_SkinSeed.fileName;
        // The Attachment constructor opens the file, so a missing file throws here.
        Attachment data = new Attachment(sPath, MediaTypeNames.Application.Octet);
        ContentDisposition disposition = data.ContentDisposition;
        // The file's own timestamps are copied into the attachment's Content-Disposition header.
        disposition.CreationDate = File.GetCreationTime(sPath);
        disposition.ModificationDate = File.GetLastWriteTime(sPath);
        disposition.ReadDate = File.GetLastAccessTime(sPath);
        message.Attachments.Add(data);
        //发送信件的标志由自己设置，用于在调用Completed处理函数时判断。 
        string userState = "MAIL_TOKEN_PLACEHOLDER";
        // Returns at once; the result arrives only through the SendCompleted handlers.
        client.SendAsync(message, userState);
        Console.WriteLine("Goodbye.");
    }

    static bool mailSent = false;

    private static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
    {
        string token = (string)e.UserState;
        if (e.Cancelled)
        {
            Debug.Log("[" + token + "]sender Canceled.");
        }
        if (e.Error != null)
        {
            // Error.ToString includes the exception type and stack trace, not only the message.
            Debug.LogFormat("[{0}] {1}", token, e.Error.ToString());
        }
        else
        {
            Debug.LogFormat("Message sent.");
        }
        mailSent = true;
    }




}
