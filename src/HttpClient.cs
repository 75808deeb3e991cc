using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using LitJson;

namespace ServerDefine
{
	/// <summary>
	/// Sends one request to the game server over HTTP and hands the finished reply to the
	/// HttpDispatcher of HttpSendHelper with the same command number. The request is wrapped in
	/// the PPJDT envelope (NetMessageCoder.SerializeToObject) and written as JSON when Request is
	/// called, so later changes to the request object are not sent. The POST runs in a coroutine
	/// of the owner passed in (NetworkCheckManager, kept across scenes).
	/// </summary>
	public class HttpClient
	{
		private MonoBehaviour m_Owner;
		private int m_Cmd;
		private object m_Req;

		public HttpClient(NetworkCheckManager owner, int cmd, object req)
		{
			m_Owner = owner;
			m_Cmd = cmd;
			m_Req = req;
		}

		/// <summary>
		/// Serialises now and starts the POST to NetworkHelper.httpip_. The reply is dispatched a
		/// few frames later; a reply that takes longer than GeneralDefine.m_WWWTimeOutSec seconds,
		/// or that fails at the transport level, never reaches the dispatcher.
		/// </summary>
		public void Request()
		{
			object envelope = NetMessageCoder.Instance.SerializeToObject(m_Cmd, m_Req);

			JsonWriter writer = new JsonWriter();
			WriteValue(writer, envelope);
			string json = writer.ToString();

			// The last request sent, kept where the network check can read it.
			NetworkCheckManager.PacketCmd = m_Cmd;
			NetworkCheckManager.PacketData = json;

			m_Owner.StartCoroutine(Post(json));
		}

		IEnumerator Post(string json)
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers["Content-Type"] = "application/json; charset=utf-8";

			WWW www = new WWW(NetworkHelper.httpip_, Encoding.UTF8.GetBytes(json), headers);
			float startTime = Time.realtimeSinceStartup;

			while (!www.isDone)
			{
				if (Time.realtimeSinceStartup - startTime > GeneralDefine.m_WWWTimeOutSec)
				{
					SDebug.Log("http timeout cmd : " + m_Cmd);
					www.Dispose();
					Fail();
					yield break;
				}
				yield return null;
			}

			if (!string.IsNullOrEmpty(www.error))
			{
				SDebug.Log("http error cmd : " + m_Cmd + ", " + www.error);
				www.Dispose();
				Fail();
				yield break;
			}

			// The dispatcher reads the text and disposes the request itself.
			HttpSendHelper.Instance.GetHttpDispatcher().HttpPacketProcess(m_Cmd, www);
		}

		/// <summary>
		/// A request without a reply leaves client and server out of step (the sequence number is
		/// not advanced), so the player is told the connection was lost and sent back to the logo
		/// scene, as a lost game socket does.
		/// </summary>
		void Fail()
		{
			UIHelper.ShowWaitWnd(false);
			UIHelper.PopupUI_SmallOk(-11, GoLogoScene);
		}

		static void GoLogoScene()
		{
			ResetScene.LoadLevel("01_LogoScene", false);
		}

		/// <summary>
		/// Writes any request value as JSON. Objects list their members with [PacketSerializable(n)]
		/// first, by n, then the rest in declaration order; enums go out as numbers.
		/// </summary>
		static void WriteValue(JsonWriter writer, object value)
		{
			if (value == null)
			{
				writer.Write((string)null);
				return;
			}

			Type type = value.GetType();
			if (type.IsEnum)
			{
				WriteValue(writer, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
				return;
			}

			switch (Type.GetTypeCode(type))
			{
				case TypeCode.String:	writer.Write((string)value); return;
				case TypeCode.Boolean:	writer.Write((bool)value); return;
				case TypeCode.Char:		writer.Write(value.ToString()); return;
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:	writer.Write(Convert.ToInt32(value)); return;
				case TypeCode.UInt32:
				case TypeCode.Int64:	writer.Write(Convert.ToInt64(value)); return;
				case TypeCode.UInt64:	writer.Write((ulong)value); return;
				case TypeCode.Single:
				case TypeCode.Double:	writer.Write(Convert.ToDouble(value)); return;
				case TypeCode.Decimal:	writer.Write((decimal)value); return;
			}

			if (value is IDictionary)
			{
				writer.WriteObjectStart();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(entry.Key.ToString());
					WriteValue(writer, entry.Value);
				}
				writer.WriteObjectEnd();
				return;
			}

			if (value is IEnumerable)
			{
				writer.WriteArrayStart();
				foreach (object item in (IEnumerable)value)
				{
					WriteValue(writer, item);
				}
				writer.WriteArrayEnd();
				return;
			}

			writer.WriteObjectStart();
			foreach (MemberInfo member in OrderedMembers(type))
			{
				writer.WritePropertyName(member.Name);
				if (member is FieldInfo)
					WriteValue(writer, ((FieldInfo)member).GetValue(value));
				else
					WriteValue(writer, ((PropertyInfo)member).GetValue(value, null));
			}
			writer.WriteObjectEnd();
		}

		static List<MemberInfo> OrderedMembers(Type type)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				members.Add(field);
			}
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.GetIndexParameters().Length == 0)
					members.Add(property);
			}

			// Numbered members first by their number; the others keep declaration order.
			members.Sort(delegate (MemberInfo a, MemberInfo b)
			{
				int ia = SerializableIndex(a);
				int ib = SerializableIndex(b);
				if (ia != ib)
					return ia.CompareTo(ib);
				return a.MetadataToken.CompareTo(b.MetadataToken);
			});
			return members;
		}

		/// <summary>
		/// The n of [PacketSerializable(n)], read from the attribute's constructor argument;
		/// int.MaxValue for a member without it.
		/// </summary>
		static int SerializableIndex(MemberInfo member)
		{
			foreach (CustomAttributeData data in member.GetCustomAttributesData())
			{
				if (data.AttributeType == typeof(PacketSerializableAttribute) && data.ConstructorArguments.Count > 0)
					return Convert.ToInt32(data.ConstructorArguments[0].Value);
			}
			return int.MaxValue;
		}
	}
}
