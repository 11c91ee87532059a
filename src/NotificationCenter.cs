using System.Collections.Generic;

/// <summary>
/// The message bus behind every Notifier: handlers kept by message name, in the order they subscribed.
/// </summary>
public class NotificationCenter
{
	public delegate void NotifyDelegate (params object[] args);

	private static readonly Dictionary<string, List<KeyValuePair<Notifier, NotifyDelegate>>> subscriptions = new Dictionary<string, List<KeyValuePair<Notifier, NotifyDelegate>>> ();

	public static void Subscribe (Notifier owner, string name, NotifyDelegate handler)
	{
		if (!subscriptions.ContainsKey (name)) {
			subscriptions [name] = new List<KeyValuePair<Notifier, NotifyDelegate>> ();
		}
		subscriptions [name].Add (new KeyValuePair<Notifier, NotifyDelegate> (owner, handler));
	}

	public static void UnsubscribeAll (Notifier owner)
	{
		foreach (List<KeyValuePair<Notifier, NotifyDelegate>> handlers in subscriptions.Values) {
			handlers.RemoveAll (s => s.Key == owner);
		}
	}

	/// <summary>
	/// Calls the handlers subscribed when the message is sent; one removed on the way is skipped.
	/// </summary>
	public static void Notify (string name, object[] args)
	{
		List<KeyValuePair<Notifier, NotifyDelegate>> handlers;
		if (subscriptions.TryGetValue (name, out handlers)) {
			foreach (KeyValuePair<Notifier, NotifyDelegate> s in handlers.ToArray ()) {
				if (handlers.Contains (s)) {
					s.Value (args);
				}
			}
		}
	}
}
