// Stand-in for the Xam.Plugins.Messaging package (not served here): the phone's dialer and mail
// app are lines on the device's output, "call: NUMBER NAME" and "email: TO".
using System;

namespace Plugin.Messaging
{
    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }
        void MakePhoneCall(string number, string name = null);
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }
        void SendEmail(string to, string subject, string message);
    }

    public interface IMessaging
    {
        IPhoneCallTask PhoneDialer { get; }
        IEmailTask EmailMessenger { get; }
    }

    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new DeviceMessaging();

        class DeviceMessaging : IMessaging, IPhoneCallTask, IEmailTask
        {
            public IPhoneCallTask PhoneDialer => this;
            public IEmailTask EmailMessenger => this;
            public bool CanMakePhoneCall => true;
            public bool CanSendEmail => true;

            public void MakePhoneCall(string number, string name = null)
            {
                if (string.IsNullOrWhiteSpace(number))
                    throw new ArgumentNullException(nameof(number));
                Console.WriteLine($"call: {number} {name}".TrimEnd());
            }

            /// <summary>
            /// This stub ignores subject and message and writes only the recipient, unlike the
            /// plugin, whose mail task hands all three to the mail app.
            /// </summary>
            public void SendEmail(string to, string subject, string message)
            {
                if (string.IsNullOrWhiteSpace(to))
                    throw new ArgumentNullException(nameof(to));
                Console.WriteLine("email: " + to);
            }
        }
    }
}
