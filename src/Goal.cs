/*
 * Holds a shared static table that nothing here changes.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

	/// <summary>
	/// Eighteen rows of three strictly increasing values, read as GoalUnlock[row, column].
	/// </summary>
	public static int[,] GoalUnlock = new int[,]{
		{8,12,19},{6,12,16},{4,10,13},{8,15,24},{5,10,13},
		{16,22,26},{28,35,40},{25,32,48},{30,35,45},{35,42,55},
		{50,68,75},{30,38,45},{42,48,55},{25,34,40},{80,100,115},
		{100,130,150},{65,80,90},{50,60,65}
	};
}
