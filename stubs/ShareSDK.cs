// Stands in for ShareSDK for Unity (namespace cn.sharesdk.unity3d), the share sheet: only the members the scripts
// use. A scene object named "ShareSDK" carries the component. ShowPlatformList answers shareHandler at once with
// Success and the content's fields (no platform is picked here: PlatformType.Unknown). MiniJSON.jsonEncode encodes
// dictionaries, lists, strings, numbers, bools and null as JSON (through System.Text.Json).
using System.Collections;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum ResponseState { Success, Fail, Cancel }

	public enum PlatformType { Unknown = 0 }

	public class ShareContent
	{
		internal Hashtable fields = new Hashtable();
		public void SetText(string text) { fields["text"] = text; }
		public void SetImagePath(string imagePath) { fields["imagePath"] = imagePath; }
		public void SetTitle(string title) { fields["title"] = title; }
		public void SetShareType(int shareType) { fields["type"] = shareType; }
	}

	public class ShareSDK : MonoBehaviour
	{
		public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

		public EventHandler shareHandler;
		int reqID;

		public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
		{
			reqID++;
			if (shareHandler != null)
				shareHandler(reqID, ResponseState.Success, PlatformType.Unknown, (Hashtable)content.fields.Clone());
			return reqID;
		}
	}

	public class MiniJSON
	{
		public static string jsonEncode(object json)
		{
			return JsonSerializer.Serialize(json);
		}
	}
}
