/*
 * Stores app-wide store, contact, sharing and ads settings in one ScriptableObject asset and
 * exposes each through a static read-only property. Every property reads the shared Instance
 * supplied by ScriptableObjectManager, so all callers see the values of that single asset. The
 * serialized fields are edited in the Inspector; nothing here changes them at runtime, so each
 * property simply returns the asset's current value. Two flags, IsAmazon and IsTracking, start
 * false in a newly created asset, and the Android and iOS ads-data bundle IDs are kept as separate
 * fields.
 */
using UnityEngine;
using Utils;

public class GlobalAppInfoData : ScriptableObjectManager<GlobalAppInfoData>
{
    [SerializeField, Tooltip("The game bundle identifier")] private string bundleIdentifier = "com.examplestudio.GAME.GAME.VERSION";
    [SerializeField, Tooltip("The IOS AppID")] private string iosAppID = "IOSAPPID";
    [SerializeField, Tooltip("The Amazon AppID")] private string amazonAppID = "amazonAPPID";
    [SerializeField, Tooltip("Game Name")] private string gameName = "GameName";
    [Tooltip("Check if the game is built for Amazon")] [SerializeField] private bool isAmazon = false;
    [SerializeField, Tooltip("Feedback Email")] private string companyEmail = "info@examplestudio.example";
    [SerializeField, Tooltip("Name inside amazon store !!SPACES ARE: - !!")] private string amazonAppName = "name-spacename-spacename";
    [SerializeField, Tooltip("Onelink that links towards all the Playstores")] private string onelink = "http://onelink.to/ID";
    [Tooltip("Image link to the image used for the facebook link"), SerializeField] private string facebookImage = default;
    [Tooltip("Checks wether or not to send google analytics data"), SerializeField] private bool isTracking = false;
    [Tooltip("Advertisement Webtool Android BundleID"), SerializeField] private string androidAdsDataBundleID = default;
    [Tooltip("Advertisement Webtool iOS BundleID"), SerializeField] private string iOSAdsDataBundleID = default;
    /// <summary>
    /// Each getter dereferences Instance on every call instead of caching, so a change to the asset
    /// in the Inspector is seen immediately by the next read.
    /// </summary>
    public static string GameName { get { return Instance.gameName; } }
    public static string OneLink { get { return Instance.onelink; } }
    public static string FacebookImage { get { return Instance.facebookImage; } }
    public static string IosAppID { get { return Instance.iosAppID; } }
    public static string AmazonAppName { get { return Instance.amazonAppName; } }
    public static string CompanyEmail { get { return Instance.companyEmail; } }
    public static string AmazonAppID { get { return Instance.amazonAppID; } }
    public static string BundleIdentifier { get { return Instance.bundleIdentifier; } }
    public static bool IsAmazon { get { return Instance.isAmazon; } }
    public static bool IsTracking { get { return Instance.isTracking; } }
    public static string AndroidAdsDataBundleID { get { return Instance.androidAdsDataBundleID; } }
    public static string IOSAdsDataBundleID { get { return Instance.iOSAdsDataBundleID; } }

}
