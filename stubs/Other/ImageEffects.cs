// Stand-ins for the camera image effects Kino.Bloom and UnityStandardAssets.ImageEffects.ColorCorrectionLookup: components that can be switched off; they draw nothing.
namespace Kino
{
	/// <summary>
	/// Empty, unlike Kino's Bloom, which has settings and renders bloom.
	/// </summary>
	public class Bloom : UnityEngine.MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionLookup : UnityEngine.MonoBehaviour { }
}
