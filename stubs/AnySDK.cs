// Stands in for the AnySDK framework (namespace anysdk): only the members the scripts use. No ad network here:
// no ad type is supported, so nothing is shown, hidden or preloaded and no ad callback comes. init, loadALLPlugin
// and setListener keep what they were given. AnySDKUtil.stringToDictionary parses the callback string, a flat
// JSON object such as {"code":"2","msg":"dismissed"}.
using System.Collections.Generic;
using System.Text;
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
			int i = 0;
			Expect(json, ref i, '{');
			if (Peek(json, ref i) == '}')
				return dic;
			while (true)
			{
				Peek(json, ref i);
				string key = ReadString(json, ref i);
				Expect(json, ref i, ':');
				string value;
				if (Peek(json, ref i) == '"')
					value = ReadString(json, ref i);
				else
				{
					int start = i;
					while (i < json.Length && json[i] != ',' && json[i] != '}')
						i++;
					value = json.Substring(start, i - start).Trim();
					if (value == "null")
						value = null;
				}
				dic[key] = value;
				if (Peek(json, ref i) == '}')
					return dic;
				Expect(json, ref i, ',');
			}
		}

		static char Peek(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
			if (i >= s.Length)
				throw new System.FormatException("unexpected end of " + s);
			return s[i];
		}

		static void Expect(string s, ref int i, char c)
		{
			if (Peek(s, ref i) != c)
				throw new System.FormatException("'" + c + "' expected at " + i + " in " + s);
			i++;
		}

		static string ReadString(string s, ref int i)
		{
			Expect(s, ref i, '"');
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				if (i >= s.Length)
					throw new System.FormatException("unterminated string in " + s);
				char c = s[i++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				char e = s[i++];
				switch (e)
				{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u': sb.Append((char)System.Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
					default: sb.Append(e); break;
				}
			}
		}
	}
}
