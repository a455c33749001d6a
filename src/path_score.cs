/*
 * Each time Cube_board passes, adds this zone's values to bfcar1 and zeroes them, so each value
 * counts only once. The divider is held back until timer1 is under 4, and the multiplier until the
 * start locker total is positive.
 */
using UnityEngine;

public class path_score : MonoBehaviour 
{
public VarBufferScr bfcar1;
public int score_cost;
public int score_divider;
public int score_multiplier1;
public int score_secret;
public int main_start_locker;

	void OnTriggerEnter(Collider other)
	{
	if (other.name == "Cube_board")
		{
		bfcar1.difficulty1 = bfcar1.difficulty1 + score_cost;
		score_cost = 0;
		
		bfcar1.secret1 = bfcar1.secret1 + score_secret;
		score_secret = 0;
		
		bfcar1.main_start_lockerx1 = bfcar1.main_start_lockerx1 + main_start_locker;
		main_start_locker = 0;

		if (bfcar1.timer1 < 4)
		{
		bfcar1.dividerx1 = bfcar1.dividerx1 + score_divider;
		score_divider = 0;
		}		
		
		if (bfcar1.main_start_lockerx1 > 0)
		{
		bfcar1.multiplierx1 = bfcar1.multiplierx1 + score_multiplier1;
		score_multiplier1 = 0;
		}
		}
	}
}
