/*
 * Measures the frame rate over fixed time intervals, shows it in the object's GUI text and stores
 * it in fps1. Start configures terrain distances, shadow distance and camera effects once from the
 * quality level. Update then nudges terrain and shadow distances toward a frame-rate band every
 * frame, but only while bfcar1.grass_dynamics is true.
 */
using UnityEngine;

public class FPS_COUNTER : MonoBehaviour 
{
	/// <summary>
	/// Length in seconds of one measuring interval; timeleft counts down from it.
	/// </summary>
	public float  updateInterval = 0.5F;
	double accum   = 0.01;
	
	double frames = 0.001;

	private double timeleft;
	
	public double fps1;

	public GameObject Cam1;
	public GameObject Cam2;
	public GameObject TR2;
	public GameObject PT1;
	public GameObject Wind1;
	public AntialiasingAsPostEffect FSAA;
	public Terrain TR1;
	public VarBufferScr bfcar1;
	/// <summary>
	/// Picks which threshold band Update uses. Start sets it to 2 or 3 only at those quality
	/// levels; every other level leaves it at 1.
	/// </summary>
	private int adaptTree=1;
	
	// Use this for initialization
	void  Start () 
	{
	
		timeleft = updateInterval;
		// Every level check is independent. Several blocks can act on the same level; level 0
		// matches four of them.
		if (QualitySettings.GetQualityLevel()==0)
		
			{TR2.SetActive(false);
			 PT1.SetActive(false);
			 
			 
			 TR1.detailObjectDistance=25f;
			 TR1.treeBillboardDistance=10f;
			 TR1.treeDistance=250f;
			}
			
		if (QualitySettings.GetQualityLevel()==1)
			{
			 bfcar1.grass_dynamics=true;
			
			 
			 adaptTree=1;}
			
		if (QualitySettings.GetQualityLevel()==2)
			{
			 bfcar1.grass_dynamics=true;
			 adaptTree=2;}
			
		if (QualitySettings.GetQualityLevel()==3)
			{
			 
			 bfcar1.grass_dynamics=true;
			 adaptTree=3;}
			
		// Levels 4 and 5 set fixed distances and turn grass_dynamics off. Update's adaptive block
		// therefore never changes these values.
		if (QualitySettings.GetQualityLevel()==4)
			{
			 
			 bfcar1.grass_dynamics=false;
			 TR1.detailObjectDistance=150f;
			 TR1.treeBillboardDistance=150f;
			 
			QualitySettings.shadowDistance=150f;
			
			}
			
		if (QualitySettings.GetQualityLevel()==5)
			{
			 
			 bfcar1.grass_dynamics=false;
			 TR1.detailObjectDistance=250f;
			 TR1.treeBillboardDistance=250f;
			
			
			 QualitySettings.shadowDistance=250f;
			
			}
			
			 if (QualitySettings.GetQualityLevel()==0)
			
			{
			Cam2.GetComponent<DepthOfFieldScatter>().enabled = false; 
			}
			
			if (QualitySettings.GetQualityLevel()==1)
			{
			Cam2.GetComponent<DepthOfFieldScatter>().enabled = false; 
			}
			
			
		if (QualitySettings.GetQualityLevel()==0)
			{
			Cam2.GetComponent<SunShafts>().enabled = false;	
			}
			
		if (QualitySettings.GetQualityLevel()==1)
			{
			Cam2.GetComponent<SunShafts>().enabled = false;
			}
			
		if (QualitySettings.GetQualityLevel() == 0 || QualitySettings.GetQualityLevel() == 1)
			{
			Wind1.SetActive(false);
			}	
			
		
	}
	
	// Update is called once per frame
	void  Update ()
	
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own instantaneous fps, and the interval average is the sum divided
		// by frames. At 60 fps with timeScale 1, about 30 frames each add 60. That gives 1800/30 =
		// 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) 
		{
			 // display two fractional digits (f2 format)
			 guiText.text = "FPS:" + ( accum/frames ).ToString("f2");
			
			 

			 fps1=accum/frames;

			timeleft = updateInterval;
			accum = 0.0;
			frames = 0;
		}
		
		// fps1 only changes once per interval, but the steps below run every frame. At 60 fps that
		// is about 30 steps of 0.25 per interval. fps1 is 0 until the first interval ends, so
		// distances shrink at first.
		if (bfcar1.grass_dynamics)
		{
		if (adaptTree==1)
		
		{
		
		if (fps1>140)  
			{ if (TR1.detailObjectDistance<250)  {TR1.detailObjectDistance+=0.25f;} 
			  if (TR1.treeBillboardDistance<300) TR1.treeBillboardDistance+=5f;
			}
		
		// Between 110 and 140 fps nothing changes, which keeps values from swinging back and
		// forth.
		if (fps1<110)  
			{ if (TR1.detailObjectDistance>45)  {TR1.detailObjectDistance-=0.25f;}
			  if (TR1.treeBillboardDistance>2) TR1.treeBillboardDistance-=5f;	
			}
		}
		
		if (adaptTree==2)
		
		{
		
		if (fps1>50)  
			{ if (TR1.detailObjectDistance<350)  {TR1.detailObjectDistance+=0.25f;} 
			  if (TR1.treeBillboardDistance<300) TR1.treeBillboardDistance+=1f;
			  if (QualitySettings.shadowDistance<300) QualitySettings.shadowDistance+=1f;
			}
		
		if (fps1<40)  
			{ if (TR1.detailObjectDistance>25)  {TR1.detailObjectDistance-=0.25f;}
			  if (TR1.treeBillboardDistance>50) TR1.treeBillboardDistance-=1f;
			  if (QualitySettings.shadowDistance>50) QualitySettings.shadowDistance-=1f;	
			}
		}
		
		if (adaptTree==3)
		
		{
		if (fps1>32)  
			{ if (TR1.detailObjectDistance<350)  {TR1.detailObjectDistance+=0.25f;} 
			  if (TR1.treeBillboardDistance<300) TR1.treeBillboardDistance+=1f;
			  if (QualitySettings.shadowDistance<300) QualitySettings.shadowDistance+=1f;
			}
		
		if (fps1<30)  
			{ if (TR1.detailObjectDistance>25)  {TR1.detailObjectDistance-=0.25f;}
			  if (TR1.treeBillboardDistance>50) TR1.treeBillboardDistance-=1f;	
			  if (QualitySettings.shadowDistance>50) QualitySettings.shadowDistance-=1f;
			}
		}
		}
		
		
	}
	
			
    void OnGUI()
    {
    }
	
	
	
}
