// Stand-in for Unity's inspector attributes and the small engine enums the scripts use.
namespace UnityEngine
{
	public class PropertyAttribute : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class SerializeField : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	[System.AttributeUsage(System.AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute(int lines) { } }
	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum ShadowResolution { Low = 0, Medium = 1, High = 2, VeryHigh = 3 }
}
