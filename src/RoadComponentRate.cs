/// <summary>
/// Weights (out of 100) of what fills a new road piece.
/// </summary>
public class RoadComponentRate {
	public int emptyRoad;
	public int barricade;
	public int coin;
}
