/*
 * Initializes the Grow Highway, Insights and Sync services at Start, with Sync logging and mapping
 * turned on.
 */
using UnityEngine;

public class GrowInitalizer : MonoBehaviour {
    void Start(){
        Grow.Highway.GrowHighway.Initialize();
        Grow.Insights.GrowInsights.Initialize();

        const bool enableLogging = true;
        const bool enableMapping = true;
        Grow.Sync.GrowSync.Initialize(enableLogging, enableMapping);
    }
}
