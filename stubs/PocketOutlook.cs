// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the phone's messaging. The phone's compose
// screen is replaced by a line on standard output naming the kind of message and its body.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class SmsMessage
    {
        public string Body { get; set; }
    }

    public class EmailMessage
    {
        public string BodyText { get; set; }
    }

    public static class MessagingApplication
    {
        public static void DisplayComposeForm(SmsMessage message)
        {
            Console.WriteLine("Compose SMS: " + message.Body);
        }

        public static void DisplayComposeForm(EmailMessage message)
        {
            Console.WriteLine("Compose Email: " + message.BodyText);
        }
    }
}
