// Stand-ins for Unity's Time, Debug, Application, Resources, Random and scene loading: time follows the host's fixed frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output.WriteLine(message?.ToString() ?? "Null");
		public static void LogError(object message) => Engine.Output.WriteLine("[Error] " + message);
	}


	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				// Unlike Unity, whose path is fixed by the platform, this comes from an
				// environment variable or local application data, and the folder is created on
				// every read.
				string p = Environment.GetEnvironmentVariable("PROGRAM_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(Environment.GetEnvironmentVariable("PROGRAM_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
		public static void Quit() => Engine.QuitRequested = true;
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".csv", ".txt", ".xml", ".json" };

		public static Object Load(string path) => Load(path, null);
		/// <summary>
		/// Unity gives null for a path it cannot find; here a missing file gives a blank object of
		/// the requested type, a texture by default, and null only when TextAsset is asked for.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue(path, out var o)) return o;
			foreach (string ext in textExtensions)
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return loaded[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			// Art is not shipped: textures and render textures come back as blank placeholders.
			Type t = systemTypeInstance ?? (path.StartsWith("RenderTex") ? typeof(RenderTexture) : typeof(Texture2D));
			if (t == typeof(TextAsset)) return null;
			o = (Object)Activator.CreateInstance(t);
			o.name = Path.GetFileName(path);
			return loaded[path] = o;
		}
	}

	public static class Random
	{
		static System.Random rng = int.TryParse(Environment.GetEnvironmentVariable("PROGRAM_RANDOM_SEED"), out int s) ? new System.Random(s) : new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => minInclusive >= maxExclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
		/// <summary>
		/// The result never reaches maxInclusive, since NextDouble is below 1, whereas Unity's
		/// float Range can return the maximum.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = Engine.SceneOrder[sceneBuildIndex];
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.pendingAsync = new AsyncOperation(sceneName);
	}
}

namespace UnityEngine
{
	// Loads report progress up to 0.9 (over 2.25 s) and wait there for allowSceneActivation, as Unity's do.
	public class AsyncOperation : YieldInstruction
	{
		readonly string scene;
		int steps;
		public bool allowSceneActivation = true;
		public bool isDone { get; private set; }
		public float progress => isDone ? 1f : Math.Min(steps, 45) / 50f;
		internal AsyncOperation(string scene) { this.scene = scene; }
		internal void Tick()
		{
			if (steps < 45) { steps++; return; }
			if (!allowSceneActivation) return;
			isDone = true;
			Engine.pendingScene = scene;
		}
	}
}
