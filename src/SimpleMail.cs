/*
 * Component whose Start, Update and callback_SendMail methods are all empty.
 */
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


/// <summary>
/// 简单邮件发送
/// </summary>
public class SimpleMail : MonoBehaviour
{
    void Start() { }
    void Update() { }

    public void callback_SendMail()
    {
    }
}
