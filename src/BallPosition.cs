/// <summary>
/// The four ball slots: the two middle slots share the middle pillar.
/// </summary>
public enum BallPosition {
	Left,
	Middle_Left,
	Middle_Right,
	Right
}
