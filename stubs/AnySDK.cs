// Stands in for the AnySDK framework (namespace anysdk): only the members the scripts use. No ad network here:
// no ad type is supported, so nothing is shown, hidden or preloaded and no ad callback comes. init, loadALLPlugin
// and setListener keep what they were given. AnySDKUtil.stringToDictionary parses the callback string, a flat
// JSON object such as {"code":"2","msg":"dismissed"} (through System.Text.Json).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace anysdk
{
	// Both naming schemes of the full-screen type are one value.
	public enum AdsType { kBanner = 0, kFullScreen = 1, AD_TYPE_FULLSCREEN = kFullScreen }

	public class AnySDK
	{
		static AnySDK instance;
		public string appKey, appSecret, privateKey, oauthLoginServer;
		public bool pluginsLoaded;

		public static AnySDK getInstance()
		{
			if (instance == null)
				instance = new AnySDK();
			return instance;
		}

		public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer)
		{
			this.appKey = appKey;
			this.appSecret = appSecret;
			this.privateKey = privateKey;
			this.oauthLoginServer = oauthLoginServer;
		}

		public void loadALLPlugin() { pluginsLoaded = true; }
	}

	public class AnySDKAds
	{
		static AnySDKAds instance;
		public MonoBehaviour listener;
		public string listenerFunction;

		public static AnySDKAds getInstance()
		{
			if (instance == null)
				instance = new AnySDKAds();
			return instance;
		}

		public void setListener(MonoBehaviour gameObject, string functionName)
		{
			listener = gameObject;
			listenerFunction = functionName;
		}

		public bool isAdTypeSupported(AdsType adsType) { return false; }

		// No ad network: nothing to show, hide or load.
		public void showAds(AdsType adsType, int idx) { }
		public void hideAds(AdsType adsType, int idx) { }
		public void preloadAds(AdsType adsType, int idx) { }
	}

	public class AnySDKUtil
	{
		// Flat JSON object -> key/value texts (strings unescaped, other values as written, null as null).
		public static Dictionary<string, string> stringToDictionary(string json)
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			using (JsonDocument doc = JsonDocument.Parse(json))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					dic[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
						: p.Value.ValueKind == JsonValueKind.Null ? null : p.Value.GetRawText();
			return dic;
		}
	}
}
