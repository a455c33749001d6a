/*
 * Toggles an on-screen debug panel with F1 that lists named values and frame-rate figures. While
 * the panel is shown, F2 pauses and resumes by setting Time.timeScale, and F3 during a pause runs
 * one frame at normal speed before pausing again. Update sums the frame rate of each frame, scaled
 * by timeScale, and tracks the lowest instantaneous rate. Every updateInterval seconds it
 * publishes the average into fps1 and the minimum into fps2.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DebugScreen : MonoBehaviour {

	public bool bShow=false;
	bool bPause=false;
	int iStep = 0;
	
	public double fps1;	
	public double fps2;


	private Dictionary<string, object> debug = new Dictionary<string, object>();
	private double timeleft, accum = 0.01;
	private double frames = 0.001;
	public float updateInterval = 1.5f;


	public double fps22;

	
	public void AddDebugInfo( string name, object data )
   	{
		 // Dictionary.Add throws on a duplicate name; UpdateDebugObject handles names that may
		 // already exist.
		 debug.Add(name, data);
   	}
   
   
	/// <summary>
	/// Inserts or overwrites the value and returns the previous one, or null when the name was new.
	/// </summary>
	public object UpdateDebugObject(string name, object data )
   {
       object lPreviousValue;      
      if ( debug.TryGetValue(name, out lPreviousValue) )
       {
           debug[name] = data;
       }
       else
       {
           AddDebugInfo(name, data);
       }
      
      return lPreviousValue;
   }
  
   /// <summary>
   /// Returns the removed value, or null when the name was absent.
   /// </summary>
   public object RemoveDebugObject(string name)
   {
      object lPreviouisvalue; 
      if (debug.TryGetValue(name, out lPreviouisvalue))
       {
           debug.Remove(name);
       }
       
       return lPreviouisvalue;
   }
	// Use this for initialization
	void Start () {

	}
	
	void ShowHide()
	{
		bShow = !bShow;
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.F1))
		{
		ShowHide();
		}
		
		if(bShow)
		{
			if(Input.GetKeyDown (KeyCode.F2))
			{
				
			if(!bPause)
				{
						Time.timeScale = 0;
						bPause = true;
				}
				else
				{
						Time.timeScale = 1;
						bPause = false;
				}
			}
			// This check comes before the F3 check, so the frame that F3 starts runs fully and the
			// next Update pauses again.
			if(bPause && iStep == 1)
			{
							Time.timeScale = 0;
							iStep = 0;
			}
			if(Input.GetKeyDown (KeyCode.F3) && bPause && iStep == 0)
			{
						Time.timeScale = 1;
						iStep = 1;
			}
		}

		timeleft -= Time.deltaTime;
		
		// A zero deltaTime adds nothing, which avoids a division by zero. At timeScale 1 and a
		// 0.02 s frame, 50 is added.
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;		
        frames++;
		
		float fps3 = 1.0f / Time.deltaTime;
		if(fps22 > fps3){fps22=fps3; }
		
		// Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0f )
		{
				fps1 = accum / frames;
				
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0.0f;
				
				fps2 = fps22;
				
				// The high reset makes the next frame's rate the new minimum.
				fps22 = 10000;
		}
		
	}


	void OnGUI()
	{
		if(bShow)
		{
		DrawDebugGUI();
		}
		
	}
	
	void DrawDebugGUI()
	{
		GUILayout.BeginArea(new Rect(10, 10, 2000, 4000));
		
		foreach ( KeyValuePair<string, object> item in debug)
		{
			// Every stored value must be convertible to float, or Convert.ToSingle throws.
			float value=Convert.ToSingle(item.Value);
			GUILayout.Label(item.Key + ": "   + value.ToString("F2"  )  + "  |||    (" + item.Value.ToString() + ")" , new GUILayoutOption[0]);
		}
		
		GUILayout.EndArea();

		float fps3 = 1.0f / (Time.deltaTime);

		GUI.Label(new Rect(340, 10, 200, 30), "FPS:" + this.fps1.ToString("f0")+ " || " + fps3.ToString("f0"));
		GUI.Label(new Rect(340, 25, 200, 30), "LOWESTFPS:" + fps2.ToString("f0"));
	}
}
