/*
 * Immutable record of a named event, the object that raised it and optional extra info, all set
 * once at construction.
 */
namespace Zenmerio.Common.Notifications
{
    public class Notification
    {
        public string Name { get; private set; }
        public object Sender { get; private set; }
        public object Info { get; private set; }

        public Notification(string name, object sender, object info = null)
        {
            Name = name;
            Sender = sender;
            Info = info;
        }
    }
}
