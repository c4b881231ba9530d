using System;

namespace Utils
{
	/// <summary>
	/// A shared service made on first use by Dependencies.Get; Dispose releases what it holds.
	/// </summary>
	public interface IDependency : IDisposable
	{
	}
}
