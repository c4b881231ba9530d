// Stands in for the game-services modules (highway connection, insights, sync) the game starts
// at launch. Each Initialize only writes a log line.
using UnityEngine;

namespace Grow.Highway
{
    public static class GrowHighway
    {
        public static void Initialize() { Debug.Log("[Grow] Highway initialized"); }
    }
}

namespace Grow.Insights
{
    public static class GrowInsights
    {
        public static void Initialize() { Debug.Log("[Grow] Insights initialized"); }
    }
}

namespace Grow.Sync
{
    public static class GrowSync
    {
        public static void Initialize(bool modelSync, bool stateSync)
        {
            Debug.Log("[Grow] Sync initialized (" + modelSync + ", " + stateSync + ")");
        }
    }
}
