// Stand-in for Easy Save 3 (ES3): each file under Application.persistentDataPath holds a JSON object of keys, written and read by Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public static class ES3
{
	static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
	{
		ContractResolver = new PublicFieldsResolver(),
		Converters = { new Texture2DConverter() },
		ObjectCreationHandling = ObjectCreationHandling.Replace
	});

	public static void Save<T>(string key, T value, string filePath)
	{
		string path = PathOf(filePath);
		JObject root = File.Exists(path) ? Read(path) : new JObject();
		root[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, root.ToString());
	}

	public static T Load<T>(string key, string filePath)
	{
		string path = PathOf(filePath);
		if (!File.Exists(path)) throw new FileNotFoundException("File \"" + path + "\" could not be found.", path);
		if (!Read(path).TryGetValue(key, out JToken token)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + filePath + "\".");
		return token.ToObject<T>(serializer);
	}

	public static bool FileExists(string filePath) => File.Exists(PathOf(filePath));
	public static bool DirectoryExists(string folderPath) => Directory.Exists(PathOf(folderPath));

	static JObject Read(string path)
	{
		using var reader = new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None };
		return JObject.Load(reader);
	}

	// Relative paths live under persistentDataPath; names match regardless of case, as on the desktop platforms the game was written on.
	static string PathOf(string filePath)
	{
		if (Path.IsPathRooted(filePath)) return filePath;
		string path = Application.persistentDataPath;
		foreach (string part in filePath.Split('/', '\\'))
		{
			string next = Path.Combine(path, part);
			if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(path))
				next = Directory.EnumerateFileSystemEntries(path).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) ?? next;
			path = next;
		}
		return path;
	}

	// Public instance fields only, as Unity and ES3 serialise (properties are never followed); enums are written as numbers.
	class PublicFieldsResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
			objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))).Cast<MemberInfo>().ToList();
	}

	// A Texture2D is stored as its size and RGBA pixels.
	class Texture2DConverter : JsonConverter<Texture2D>
	{
		public override void WriteJson(JsonWriter writer, Texture2D value, JsonSerializer s)
		{
			byte[] bytes = new byte[value.width * value.height * 4];
			Color32[] px = value.Pixels;
			for (int i = 0; i < px.Length; i++) { bytes[i * 4] = px[i].r; bytes[i * 4 + 1] = px[i].g; bytes[i * 4 + 2] = px[i].b; bytes[i * 4 + 3] = px[i].a; }
			new JObject { ["width"] = value.width, ["height"] = value.height, ["pixels"] = Convert.ToBase64String(bytes) }.WriteTo(writer);
		}

		public override Texture2D ReadJson(JsonReader reader, Type objectType, Texture2D existingValue, bool hasExistingValue, JsonSerializer s)
		{
			if (reader.TokenType == JsonToken.Null) return null;
			JObject o = JObject.Load(reader);
			var tex = new Texture2D((int)o["width"], (int)o["height"]);
			byte[] bytes = Convert.FromBase64String((string)o["pixels"]);
			var px = new Color32[bytes.Length / 4];
			for (int i = 0; i < px.Length; i++) px[i] = new Color32(bytes[i * 4], bytes[i * 4 + 1], bytes[i * 4 + 2], bytes[i * 4 + 3]);
			tex.Pixels = px;
			return tex;
		}
	}
}
