// Stand-in for Unity 4's UnityEngine (engine not available here): Terrain and TerrainData (nothing is drawn; settings are kept).
namespace UnityEngine
{
	public class TerrainData : Object
	{
		public float wavingGrassStrength = 0.5f;
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float detailObjectDistance = 80f, detailObjectDensity = 1f, treeDistance = 5000f, treeBillboardDistance = 50f,
			treeCrossFadeLength = 5f, heightmapPixelError = 5f;
	}
}
