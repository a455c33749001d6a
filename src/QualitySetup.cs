using UnityEngine;

public class QualitySetup : MonoBehaviour
{
    /// <summary>
    /// Levels 2 and 3 both use the PM shader LOD.
    /// </summary>
    void Start()
    {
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
            float px=0;
            float gr_do=0;
            float gr_de=0;
            float tr_d=0;
            float tr_fl=0;
            int sp=0;
           
            // Higher levels lower the heightmap pixel error and push grass and tree detail further
            // out; levels outside 0 to 3 leave every value at 0, and those zeros are still
            // applied.
            switch (level)
            {
                case 0:
                    px = 150;
                    gr_do = 15f;
                    gr_de = 0.2f;
                    tr_d = 35;
                    tr_fl = 2;
                    sp = 16;
                break;

                case 1:                           
                    px = 120;
                    gr_do = 25f;
                    gr_de = 0.4f;
                    tr_d = 55;
                    tr_fl = 3;
                    sp = 8;
                break;

                case 2:
                    px = 85;
                    gr_do = 40f;
                    gr_de = 0.5f;
                    tr_d = 85;
                    tr_fl = 5;	
                    sp = 8;
                break;

                case 3:	
                    px = 55;
                    gr_do = 55f;
                    gr_de = 0.7f;
                    tr_d = 100;
                    tr_fl = 10;		
                    sp = 8;
                break;
            }

            Terrain[] terrains = (FindObjectsOfType(typeof(Terrain)) as Terrain[]);
	        foreach (Terrain terrain in terrains)
	        {
		        terrain.heightmapPixelError = px;
		        terrain.detailObjectDistance = gr_do;
		        terrain.detailObjectDensity = gr_de;
		        terrain.treeBillboardDistance = tr_d;
		        terrain.treeCrossFadeLength = tr_fl;
	        }
    }
}
