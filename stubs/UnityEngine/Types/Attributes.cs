// Stand-in for Unity's inspector attributes and the small engine enums the scripts use.
namespace UnityEngine
{
	public class PropertyAttribute : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class SerializeField : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class HideInInspector : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public readonly int lines; public MultilineAttribute() { lines = 3; } public MultilineAttribute(int lines) { this.lines = lines; } }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
	[System.AttributeUsage(System.AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : System.Attribute { public System.Type m_Type0; public RequireComponent(System.Type t) { m_Type0 = t; } }
	[System.AttributeUsage(System.AttributeTargets.Class)] public sealed class ExecuteInEditMode : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Class)] public sealed class DisallowMultipleComponent : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Class)] public sealed class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[System.Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
	public enum ShadowResolution { Low = 0, Medium = 1, High = 2, VeryHigh = 3 }
}
