/*
 * Sends a text message as email over SMTP on port 587 with SSL turned on; Awake first installs a
 * certificate validation callback on ServicePointManager, which applies process-wide rather than
 * to one client.
 */
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class MailSender : MonoBehaviour
{
    static RemoteCertificateValidationCallback certificateCallback;
    [SerializeField]
    string host = "smtp.gmail.com";//почтовый сервер

    void Awake()
    {
        //принимаем сертификат сервера, чтобы установить соединение STARTTLS
        certificateCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) { return true; };
        ServicePointManager.ServerCertificateValidationCallback = certificateCallback;
    }

    void send(string message)
    {   
        try
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("sender@mail.example");
            mail.To.Add("recipient@mail.example");
            mail.Subject = "Hi Alex";
            mail.Body = message;

            SmtpClient smtp = new SmtpClient(host);
            smtp.Port = 587;
            smtp.Credentials = new NetworkCredential("sender@mail.example", "<SMTP_PASSWORD>");
            smtp.EnableSsl = true;

            // Send blocks until the exchange finishes; "email success" is logged only if it
            // returns without throwing.
            smtp.Send(mail);
            Debug.Log("email success");
        }
        catch (System.Exception e)
        {
            // Any failure, from building the addresses to the connection itself, is caught and
            // written to the console, so the caller never sees it.
            System.Console.WriteLine("{0} Exception caught.", e);
        }
    }
}
