// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): the events exist and are raised only when a test calls FirebaseMessaging.StandInReceiveToken / StandInReceiveMessage.
using System;
using System.Collections.Generic;
using StandInServices;

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From { get; set; }
        public string MessageId { get; set; }
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }

    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        static FirebaseMessaging() { ServiceHub.OnReset(() => { TokenReceived = null; MessageReceived = null; }); }

        public static void StandInReceiveToken(string token)
        {
            ServiceHub.Log("Firebase", "Messaging token " + token);
            TokenReceived?.Invoke(null, new TokenReceivedEventArgs(token));
        }

        public static void StandInReceiveMessage(FirebaseMessage message)
        {
            ServiceHub.Log("Firebase", "Messaging message " + message?.MessageId);
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));
        }
    }
}
