/// <summary>
/// The three balls in order; their values run 0 to 2.
/// </summary>
public enum BallNumber {
	FirstBall,
	SecondBall,
	ThirdBall
}
