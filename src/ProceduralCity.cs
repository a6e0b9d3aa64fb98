/*
 * Builds a city grid of blocks and roads as children of this object. Each block or road group has
 * its meshes merged with CombineTools.CombineChildren, gets a MeshCollider and is marked static.
 * Blocks sit at multiples of Offset, and roads lie on the half-offset lines between and around
 * them, giving (CityWidth+1)×(CityHeight+1) road groups for CityWidth×CityHeight blocks.
 * CreateCity first clears existing children through DestroyCity, so it can be run again, and Start
 * runs it only when BuildAtRuntime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using MeshTK;
public class ProceduralCity : MonoBehaviour {
    public GameObject[] CityBlocks;
    public GameObject[] StreetRoads;
    public bool BuildAtRuntime;
    public int CityWidth = 10;
    public int CityHeight = 10;
    public int Seed = 1;
    public int Offset = 700;

    public List<GameObject> City = new List<GameObject>();


    void Start () {
	    if (BuildAtRuntime)
        {
            CreateCity();
        }
	}
	
	public void CreateCity()
    {
      
        DestroyCity();
        for (int x = 0; x < CityWidth; x++)
        {
            

            for (int y = 0; y < CityHeight; y++)
            {
                

                int RandomBlock = (int)Mathf.PerlinNoise(x + Seed, y + Seed);
                // Example: x=2, y=3 and Offset 700 give local position (1400, 0, 2100).
                Vector3 BlockPos = new Vector3(x * Offset, 0, y * Offset);
                GameObject blockGroup = new GameObject();
                //block
                GameObject block = Instantiate(CityBlocks[0]);
                block.transform.SetParent(blockGroup.transform);
                // The name adds x's digits then y's, e.g. x=1, y=2 gives the suffix "12".
                blockGroup.name = block.name+(x.ToString() + y.ToString());
            
                // Children are combined before the group is moved under this object and
                // positioned.
                CombineTools.CombineChildren(blockGroup);
                blockGroup.transform.SetParent(this.transform);
                blockGroup.transform.localPosition = BlockPos;
                
                //mesh/col
                blockGroup.AddComponent<MeshCollider>();
                blockGroup.isStatic = true;
                // The source instance is removed, leaving only what CombineChildren put on the
                // group.
                DestroyImmediate(block);
            }
        }

        //roads

        if (StreetRoads.Length < 2) return;

        // StreetRoads[0] is the straight piece and [1] the corner. The loops run one step past
        // each size so roads also close the outer edges.
        for (int x = 0; x < CityWidth + 1; x++)
        {
            for (int y = 0; y < CityHeight + 1; y++)
            {
                //grouping roads
                GameObject RoadGroup = new GameObject();
                RoadGroup.transform.SetParent(this.transform);
                RoadGroup.name = "Roads";
                // Corners sit between blocks: x=0, y=0 and Offset 700 give (-350, 0, -350).
                // Offset/2 is integer division, so 701 also gives 350.
                Vector3 RoadPos = new Vector3((x * Offset)-Offset/2, 0, (y * Offset)-Offset/2);
                GameObject FrontRoad = null;
                GameObject sideRoad = null;
                GameObject CornerRoad = Instantiate(StreetRoads[1]);
                CornerRoad.transform.SetParent(this.transform);
                CornerRoad.transform.localPosition = RoadPos;
                // Pieces are placed in this object's local space, then moved under RoadGroup;
                // SetParent keeps world position by default.
                CornerRoad.transform.SetParent(RoadGroup.transform);
                
                

                //instantiate street roads
                if (y < CityHeight)
                {
                     // Front roads run along z between corners and are skipped on the last row so
                     // nothing sticks past the edge.
                     Vector3 RoadPos2 = new Vector3((x * Offset) - Offset / 2, 0, (y * Offset) );
                     FrontRoad = Instantiate(StreetRoads[0]);
                    FrontRoad.transform.SetParent(this.transform);
                    FrontRoad.transform.localPosition = RoadPos2;
                    FrontRoad.transform.SetParent(RoadGroup.transform);
                }
                if (x < CityWidth)
                {
                    // Side roads are turned 90 degrees about y to run along x, and are skipped on
                    // the last column.
                    Vector3 RoadPos2 = new Vector3((x * Offset), 0, (y * Offset) - Offset / 2);
                    sideRoad = Instantiate(StreetRoads[0]);
                    sideRoad.transform.SetParent(this.transform);
                    sideRoad.transform.localPosition = RoadPos2;
                    sideRoad.transform.rotation = Quaternion.Euler(0,90,0);
                    sideRoad.name = "SideRoad";
                    sideRoad.transform.SetParent(RoadGroup.transform);
                }
             
                //merging roads
                CombineTools.CombineChildren(RoadGroup);
                RoadGroup.AddComponent<MeshCollider>();
                RoadGroup.isStatic = true;
                DestroyImmediate(CornerRoad);
                DestroyImmediate(FrontRoad);
                DestroyImmediate(sideRoad);
            }
        }
     
    }

    public void DestroyCity()
    {
        while (transform.childCount>0)
        {
            // DestroyImmediate lowers childCount at once; plain Destroy is deferred to the end of
            // the frame and this loop would not end.
            DestroyImmediate(transform.GetChild(0).gameObject);
        }
        // The City list is cleared only once no children remain.
        if (this.gameObject.transform.childCount < 1) {
            City.Clear ();
            }
    }
}
