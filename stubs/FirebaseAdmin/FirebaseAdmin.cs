// Stands in for the Firebase Admin SDK (FirebaseAdmin.FirebaseApp, AppOptions; FirebaseAdmin.Messaging.FirebaseMessaging,
// Message, Notification), which is not served here and has no Firebase project to reach: apps are kept by name as the SDK
// keeps them, and SendAsync keeps each message it is given (Sent) and answers its message name, so that a caller's
// notification can be read back.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;

namespace FirebaseAdmin
{
    public sealed class AppOptions
    {
        public GoogleCredential Credential { get; set; }
    }

    public sealed class FirebaseApp
    {
        internal const string DefaultAppName = "[DEFAULT]";
        private static readonly Dictionary<string, FirebaseApp> Apps = new Dictionary<string, FirebaseApp>();

        private FirebaseApp(AppOptions options, string name)
        {
            Options = options;
            Name = name;
        }

        public string Name { get; }

        public AppOptions Options { get; }

        public static FirebaseApp DefaultInstance => GetInstance(DefaultAppName);

        public static FirebaseApp Create(AppOptions options) => Create(options, DefaultAppName);

        public static FirebaseApp Create(AppOptions options, string name)
        {
            lock (Apps)
            {
                if (Apps.ContainsKey(name))
                    throw new ArgumentException($"FirebaseApp named {name} already exists.");
                return Apps[name] = new FirebaseApp(options ?? new AppOptions(), name);
            }
        }

        public static FirebaseApp GetInstance(string name)
        {
            lock (Apps)
                return Apps.TryGetValue(name, out var app) ? app : null;
        }

        public void Delete()
        {
            lock (Apps)
                Apps.Remove(Name);
        }
    }
}

namespace FirebaseAdmin.Messaging
{
    public sealed class Notification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    public sealed class Message
    {
        public string Token { get; set; }
        public Notification Notification { get; set; }
    }

    public sealed class FirebaseMessaging
    {
        private readonly FirebaseApp app;

        private FirebaseMessaging(FirebaseApp app) => this.app = app;

        public static List<Message> Sent { get; } = new List<Message>();

        public static FirebaseMessaging DefaultInstance
        {
            get
            {
                var app = FirebaseApp.DefaultInstance;
                return app == null ? null : new FirebaseMessaging(app);
            }
        }

        public Task<string> SendAsync(Message message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (string.IsNullOrEmpty(message.Token))
                throw new ArgumentException("Exactly one of Token, Topic or Condition is required.");
            if (FirebaseApp.GetInstance(app.Name) == null)
                throw new InvalidOperationException("Cannot use an app after it has been deleted.");
            lock (Sent)
            {
                Sent.Add(message);
                return Task.FromResult($"projects/local/messages/{Sent.Count}");
            }
        }
    }
}
