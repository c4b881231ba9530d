namespace Utils
{
	/// <summary>
	/// Marks a class that can be sent through an IEventDispatcher.
	/// </summary>
	public interface IEvent
	{
	}

	/// <summary>
	/// Marks an event that moves the state machine from one screen to another.
	/// </summary>
	public interface IStateEvent
	{
	}

	/// <summary>
	/// Sent through GlobalEvents with Key "Open" or "Closed" when a web view opens or closes.
	/// </summary>
	public class WebViewEvent : IEvent
	{
		public string Key { get; private set; }

		public WebViewEvent(string key)
		{
			this.Key = key;
		}
	}
}
