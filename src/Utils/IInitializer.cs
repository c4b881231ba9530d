namespace Utils
{
	/// <summary>
	/// Something the Initializer waits for before the game starts.
	/// </summary>
	public interface IInitializer
	{
		bool Done { get; }
	}
}
