/// <summary>
/// Weights (out of 100) of the next road's shape after a straight piece.
/// </summary>
public class RoadTypeRate {
	public int front;
	public int corner_left;
	public int corner_right;
}
