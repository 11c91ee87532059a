/// <summary>
/// A script's handle on the NotificationCenter: what it subscribes through it, it can remove at once.
/// </summary>
public class Notifier
{
	public void Subscribe (string name, NotificationCenter.NotifyDelegate handler)
	{
		NotificationCenter.Subscribe (this, name, handler);
	}

	public void Notify (string name, params object[] args)
	{
		NotificationCenter.Notify (name, args);
	}

	/// <summary>
	/// Removes this notifier's own subscriptions and no other's.
	/// </summary>
	public void UnsubcribeAll ()
	{
		NotificationCenter.UnsubscribeAll (this);
	}
}
