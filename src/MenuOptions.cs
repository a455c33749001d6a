// Set/get/load/save Program Options
public class MenuOptions
{
	/// <summary>
	/// MenuManager creates one in init; constructing it runs init, and set calls save.
	/// </summary>
	public MenuOptions ()
	{
		init ();
	}

	public void init ()
	{
	}

	public void set ()
	{
		save ();
	}

	public void get ()
	{
	}

	private void load ()
	{
	}

	private void save ()
	{
	}
}
