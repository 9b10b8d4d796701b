/// <summary>
/// Traffic truck; it drives as the cars do, on the truck lanes.
/// </summary>
public class TruckAIScript : Car1AIScript {
	public override float[] Lanes() {
		return new float[] { GameControl.TruckPosLeft, GameControl.TruckPosCenter, GameControl.TruckPosRight };
	}
}
