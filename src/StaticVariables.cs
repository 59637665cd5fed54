/// <summary>
/// Game state shared by the scripts. It is static, so it outlives a scene load.
/// </summary>
public static class StaticVariables {

	// While a quest is offered its slot holds its marker: slot 0 water 1, slot 1 lion 2, slot 2 race 3,
	// slot 3 grass 4, slot 4 5.
	public static int[] quest = new int[5];
	// The horse picked in TigerSelection, 1 to 3.
	public static int TigerID = 1;
	public static bool soundsEnabled = true;
	public static bool stopwalking;
	public static bool isHorseAnimatingJumporRearUp;
	public static bool eatingdone;
	public static bool eatingdoneblocker;
	public static bool waterdone;
	public static bool waterdoneblocker;
	// Finishes counted at the race end: 1 when our horse got there first, 2 when second.
	public static int RaceID;
	public static bool ourracedone;
}
