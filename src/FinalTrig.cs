using UnityEngine;

/// <summary>
/// Reacts only to the player board by name: ends the ride and hands the race time to the results.
/// </summary>
public class FinalTrig : MonoBehaviour 
{
	public VarBufferScr bfcar1;

	void OnTriggerEnter(Collider other) 
	{
		if (other.name == "Cube_board")
		{
			bfcar1.finishtrig = 1;
			bfcar1.SetFinish1((int)bfcar1.timer1);
			bfcar1.multiLoader.timer1 = bfcar1.timer1;
			bfcar1.multiLoader.finishtrig = 1;
		}
	}
}
