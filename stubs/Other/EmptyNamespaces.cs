// Stand-ins for asset-store namespaces that the game only imports (DOTween, LitJson, XCharts, Modern UI Pack, Anti-Cheat Toolkit, Rabbit): each holds one internal placeholder type.
namespace DG.Tweening { internal static class NamespacePlaceholder { } }
namespace LitJson { internal static class NamespacePlaceholder { } }
namespace XCharts { internal static class NamespacePlaceholder { } }
namespace Michsky.UI.ModernUIPack { internal static class NamespacePlaceholder { } }
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class NamespacePlaceholder { } }
namespace Rabbit.Modules { internal static class NamespacePlaceholder { } }
