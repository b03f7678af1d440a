/// <summary>
/// The pillar a slice belongs to.
/// </summary>
public enum SlicePosition {
	Left,
	Middle,
	Right
}
