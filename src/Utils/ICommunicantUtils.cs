/*
 * Hands one dispatcher to each argument that implements ICommunicant and silently skips every
 * other object.
 */
namespace Utils
{
	public static class ICommunicantUtils
	{
		public static void RegisterEventDispatcher(IEventDispatcher eventDispatcher, params object[] objects)
		{
			foreach(object obj in objects)
			{
				if(obj is ICommunicant)
				{
					(obj as ICommunicant).RegisterEventDispatcher(eventDispatcher);
				}
			}
		}
	}
}
