namespace Utils
{
	/// <summary>
	/// Hands the game's hits to the analytics plugin.
	/// </summary>
	public class GoogleAnalytics : IDependency
	{
		private readonly GoogleAnalyticsV4 plugin = new GoogleAnalyticsV4();

		public void LogEvent(EventHitBuilder hit)
		{
			this.plugin.LogEvent(hit);
		}

		public void LogScreen(AppViewHitBuilder hit)
		{
			this.plugin.LogScreen(hit);
		}

		public void Dispose()
		{
		}
	}
}
