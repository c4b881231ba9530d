namespace Utils
{
	/// <summary>
	/// Receives the dispatcher of the state machine that activates it.
	/// </summary>
	public interface ICommunicant
	{
		void RegisterEventDispatcher(IEventDispatcher eventDispatcher);
	}
}
