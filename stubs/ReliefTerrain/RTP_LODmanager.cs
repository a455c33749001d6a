// Stand-in for the Relief Terrain Pack's RTP_LODmanager: keeps the terrain shader level; a refresh
// applies the chosen level.
using UnityEngine;

public class RTP_LODmanager : MonoBehaviour
{
	public TerrainShaderLod RTP_LODlevel = TerrainShaderLod.POM;
	public TerrainShaderLod AppliedLODlevel = TerrainShaderLod.POM;

	public void RefreshLODlevel() { AppliedLODlevel = RTP_LODlevel; }
}
