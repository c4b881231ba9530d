using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// Which gameboards are completed, by 0-based index, kept in PlayerPrefs.
    /// </summary>
    public class GameboardStatusManager : IDependency
    {
        private const string KEY = "GameboardCompleted";

        public bool IsCompleted(int index)
        {
            return PlayerPrefs.GetInt(KEY + index) == 1;
        }

        public void SetCompleted(int index)
        {
            PlayerPrefs.SetInt(KEY + index, 1);
        }

        public void Dispose()
        {
        }
    }
}
