using UnityEngine;

/// <summary>
/// Opens e-mail program with this prefiled settings. Email and E-mail body are used.
/// </summary>
public class Email : MonoBehaviour
{
	public string eMail = "me@example.com";
	public string eMailSubject = "My Subject";

	/// <summary>
	/// Opens mail app with our information.
	/// </summary>
	public void SendEmail()
	{
		// The address is not escaped, so it must already be valid inside a URL.
		string subject = MyEscapeURL(eMailSubject);
		string body = MyEscapeURL("My Body\r\nFull of non-escaped chars");
		Application.OpenURL("mailto:" + eMail + "?subject=" + subject + "&body=" + body);
	}

	/// <summary>
	/// Escaping URL
	/// </summary>
	/// <param name="url"></param>
	/// <returns></returns>
	private string MyEscapeURL(string url)
	{
		// EscapeURL turns spaces into "+", which mail clients show literally in mailto links, so
		// they become %20. "My Subject" becomes "My%20Subject".
		return WWW.EscapeURL(url).Replace("+","%20");				
	}
}
