// Stand-in for Unity's SystemLanguage and TextureFormat enums (the values the game names, with Unity's numbers).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Polish = 27, Portuguese = 28,
		Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	public enum TextureFormat { ARGB32 = 5 }
}
