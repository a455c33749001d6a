/*
 * On Start, reads the current quality level and tunes both the scene's terrains and the RTP
 * terrain shader LOD to match. Levels 0 to 3 each map to a fixed set of terrain detail values and
 * a shader LOD, and levels 2 and 3 share the same shader LOD. Any other level leaves the shader
 * LOD as it was and sets every terrain value to zero.
 */
using UnityEngine;

public class QualitySetup : MonoBehaviour
{
    void Start()
    {
		// Levels 0 to 3 need an RTP_LODmanager in the scene; if none is found, the assignments
		// below fail.
		RTP_LODmanager tLODmanager =FindObjectOfType(typeof(RTP_LODmanager)) as RTP_LODmanager;

        int l = QualitySettings.GetQualityLevel();
        this.SetupTerrains(l);

        if (l == 0){
			tLODmanager.RTP_LODlevel=TerrainShaderLod.CLASSIC;
			tLODmanager.RefreshLODlevel();
		}else if (l == 1){
			tLODmanager.RTP_LODlevel=TerrainShaderLod.SIMPLE;
			tLODmanager.RefreshLODlevel();
		}else if (l == 2){
			tLODmanager.RTP_LODlevel=TerrainShaderLod.PM;
			tLODmanager.RefreshLODlevel();
		}else if (l == 3){
			tLODmanager.RTP_LODlevel=TerrainShaderLod.PM;
			tLODmanager.RefreshLODlevel();
		}
    }

    void SetupTerrains(int level)
    {
            // These defaults of zero are what terrains get for a level outside 0 to 3.
            float pixelError=0;
            float grassDistance=0;
            float grassDensity=0;
            float billboardDistance=0;
            float crossFadeLength=0;
            int sp=0;
           
            switch (level)
            {
                case 0:
                    // Higher levels give finer terrain: pixel error drops from 150 at level 0 to
                    // 55 at level 3, while grass distance rises from 15 to 55.
                    pixelError = 150;
                    grassDistance = 15f;
                    grassDensity = 0.2f;
                    billboardDistance = 35;
                    crossFadeLength = 2;
                    sp = 16;
                break;

                case 1:                           
                    pixelError = 120;
                    grassDistance = 25f;
                    grassDensity = 0.4f;
                    billboardDistance = 55;
                    crossFadeLength = 3;
                    sp = 8;
                break;

                case 2:
                    pixelError = 85;
                    grassDistance = 40f;
                    grassDensity = 0.5f;
                    billboardDistance = 85;
                    crossFadeLength = 5;	
                    sp = 8;
                break;

                case 3:	
                    pixelError = 55;
                    grassDistance = 55f;
                    grassDensity = 0.7f;
                    billboardDistance = 100;
                    crossFadeLength = 10;		
                    sp = 8;
                break;
            }

            Terrain[] terrains = (FindObjectsOfType(typeof(Terrain)) as Terrain[]);
	        // FindObjectsOfType skips inactive objects, so terrains switched off at this point,
	        // such as those of unselected tracks, keep their own settings.
	        foreach (Terrain terrain in terrains)
	        {
		        terrain.heightmapPixelError = pixelError;
		        terrain.detailObjectDistance = grassDistance;
		        terrain.detailObjectDensity = grassDensity;
		        terrain.treeBillboardDistance = billboardDistance;
		        terrain.treeCrossFadeLength = crossFadeLength;
	        }
    }
}
