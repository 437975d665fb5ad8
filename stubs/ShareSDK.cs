// Stands in for ShareSDK for Unity (namespace cn.sharesdk.unity3d), the share sheet: only the members the scripts
// use. A scene object named "ShareSDK" carries the component. ShowPlatformList answers shareHandler at once with
// Success and the content's fields (no platform is picked here: PlatformType.Unknown). MiniJSON.jsonEncode encodes
// dictionaries, lists, strings, numbers, bools and null as JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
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
			StringBuilder sb = new StringBuilder();
			Encode(json, sb);
			return sb.ToString();
		}

		static void Encode(object value, StringBuilder sb)
		{
			if (value == null)
				sb.Append("null");
			else if (value is bool)
				sb.Append((bool)value ? "true" : "false");
			else if (value is IDictionary)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry e in (IDictionary)value)
				{
					if (!first)
						sb.Append(',');
					first = false;
					EncodeString(e.Key.ToString(), sb);
					sb.Append(':');
					Encode(e.Value, sb);
				}
				sb.Append('}');
			}
			else if (value is IList)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
						sb.Append(',');
					first = false;
					Encode(item, sb);
				}
				sb.Append(']');
			}
			else if ((value.GetType().IsPrimitive && !(value is char)) || value is decimal)
				sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
			else
				EncodeString(value.ToString(), sb);
		}

		static void EncodeString(string s, StringBuilder sb)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
