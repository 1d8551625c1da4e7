/*
 * Builds one square block of terrain. Start first fills a solid map (empty, dirt or stone from
 * Perlin noise) and an ore map (random veins). A coroutine then spawns pooled tiles, lava rocks
 * and ore markers row by row over several frames, placing each at local (x, y) under this
 * transform. Temple cells get only a ring of temple blocks instead. Both maps are row-major arrays
 * indexed y * CellSize + x, and generation stops when the PlayerDestroy message arrives.
 */
using UnityEngine;
using System.Collections;

public class TerrainGenerationCell : MonoBehaviour {
    //地层起点（大地层生成），0，1，2  0诞生空球，1诞生土壤，2 诞生石头
    //土壤和石头的BackScript 地砖
    //预制体生成

    public bool IsTemple;
    public TileName dirtName;
    public TileBackName dirtBackName;
    public TileName stoneName;
    public TileBackName stoneBackName;
    /// <summary>
    /// Side length in tiles, so each map holds CellSize² entries.
    /// </summary>
    public int CellSize = 20;
    int[] m_solidMap;
    int[] m_oreMap;
    public Transform myTransform;
	void Awake () 
    {
        // Paired with the removal in OnDestroy so that a destroyed cell is never called back.
        Messenger.AddListener("PlayerDestroy", PlayerDestroy);
        myTransform = transform;
	}
    void OnDestroy()
    {
        Messenger.RemoveListener("PlayerDestroy", PlayerDestroy);
    }

	void Start () 
    {
        // Both maps must exist before GenerateCell reads them.
        GenerateMap();
        GenerateOreMap();
        StartCoroutine(GenerateCell());
	}

    void PlayerDestroy()
    {
        StopAllCoroutines();
    }

    void GenerateOreMap()
    {
        m_oreMap = new int[CellSize * CellSize];
        // Random.Range with int bounds excludes the maximum, so this gives 5 to 9 veins.
        int oreCount = Random.Range(5, 10);
        for (int all = 0; all < oreCount; all++)
        {
            int x =Random.Range(0, CellSize);
            // Veins start on evenly spread rows; with 5 veins they start on rows 0, 4, 8, 12 and
            // 16.
            int y =all * CellSize / oreCount;
            // Each vein walks toward the centre column, so a vein starting at x = 14 moves left.
            int dir = x > (CellSize / 2) ? -1 : 1;
            // Gives 3 to 8 steps, and the walk ends early once it leaves the grid.
            int hang = 1 + Random.Range(2, 8);
            for (int sum = 0; sum < hang && x >= 0 && x < CellSize && y >= 0 && y < CellSize; sum++)
            {
                float val = Random.value;
                float[] vals ={ 0f ,0.6f , 0.9f };
                // val is never negative, so lv is at least 1: below 0.6 it is 1, below 0.9 it is
                // 2, and otherwise 3.
                int lv = 0;
                for (int i = 0; i < vals.Length; i++)
                {
                    if (val >= vals[i])
                    {
                        lv = i+1;
                    }
                }
                m_oreMap[y * CellSize + x] = lv;
                int dis = Random.Range(0, 3);
                // Marks weaker ore above and below the vein. With dis = 2 this covers rows y−2,
                // y−1 and y+1 with lv / 2, so level 1 spreads 0 and levels 2 and 3 spread 1.
                for(int i = -dis ; i < dis ;i++){
                    if(i == 0 || i + y < 0 || i + y >= CellSize){
                        continue;
                    }
                    m_oreMap[(y+i)* CellSize + x] = lv/2;
                }
                x+=dir;
                // The row drifts by −1, 0 or +1 at each step.
                y += Random.Range(-1, 2);
            }
        }
    }

    IEnumerator GenerateCell()
    {
        for (int y = CellSize - 1; y >= 0; y--)
        {
            // Yields once per row and again at x = 8, which spreads the spawning of each row over
            // two frames.
            yield return null;
            for (int x = CellSize - 1; x >= 0; x--)
            {
                // The level rises by one for every 100 units of depth. A cell at y = −450, row 5,
                // gives 445 / 100 + 1 = 5, clamped to the range 1 to 16.
                int tileLevel = (int)(Mathf.Abs(myTransform.position.y) - Mathf.Abs((float)y)) / 100 + 1;
                tileLevel = Mathf.Clamp(tileLevel, 1, 16);

                if (IsTemple)
                {
                    if (x == 0 || y == 0 || x == CellSize - 1 || y == CellSize - 1)
                    {
                        GameObject templeTile = GetTile(TileName.TempleBlock, tileLevel);
                        templeTile.transform.parent = myTransform;
                        templeTile.transform.localPosition = new Vector3(x, y);
                    }
                    // Temple cells ignore both maps, and their interior positions stay empty.
                    continue;
                }
                int tileValue = m_solidMap[y * CellSize + x];
                GameObject foreTile = null;

                TileName tileName = TileName.Dirt;
                TileBackName tileBackName = TileBackName.DirtBack;

                bool hasTile = true;

                Tile tileScript = null;
                TileBack tileBackScript = null;

                switch (tileValue)
                {
                    case 1:
                        tileName = dirtName;
                        tileBackName = dirtBackName;
                        break;
                    case 2:
                        tileName = stoneName;
                        tileBackName = stoneBackName;
                        break;
                    default:
                        tileBackName = dirtBackName;
                        hasTile = false;
                        break;
                }

                if (hasTile)
                {
                    // The chance of a lava rock grows with depth. At y = −500 the threshold is
                    // 0.9745, about a 2.5% chance per solid tile, and there are none above a depth
                    // of 200.
                    float randomChanceSpawnParam = Mathf.Clamp01(-myTransform.position.y / 1000f);
                    bool randomThingChance = Random.value >= Mathf.Lerp(0.999f, 0.95f, randomChanceSpawnParam);
                    if (Mathf.Abs(myTransform.position.y) < 200)
                    {
                        randomThingChance = false;
                    }
                    if (randomThingChance)
                    {
                        foreTile = MonoSingleton<PoolManager>.inst.GetObject("LavaRock");
                    }
                    else
                    {
                        foreTile = GetTile(tileName, tileLevel);
                    }
                    foreTile.transform.parent = myTransform;
                    foreTile.transform.localPosition = new Vector3(x, y);
                    foreTile.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0, 4) * 90);
                    // When the spawned object has no Tile component, no block link is set and no
                    // ore is placed for it.
                    tileScript = foreTile.GetComponent<Tile>();
                    if (tileScript != null)
                    {
                        // Set after GetTile because InitTile clears block.
                        tileScript.block = myTransform;
                    }
                }

                OresNames oreName = OresNames.Ore01;
                bool hasOre = true;

                if (hasTile)
                {
                    int oreLevel = m_oreMap[y * CellSize + x];
                    // Ore in dirt is one level weaker: 3 becomes 2, and 2 becomes 1.
                    if (tileValue == 1 && oreLevel > 1)
                    {
                        oreLevel--;
                    }

                    switch (oreLevel)
                    {
                        case 1:
                            oreName = OresNames.Ore01;
                            break;
                        case 2:
                            oreName = OresNames.Ore02;
                            break;
                        case 3:
                            oreName = OresNames.Ore03;
                            break;
                        default:
                            hasOre = false;
                            break;
                    }

                    if (hasOre&&tileScript != null)
                    {
                        GameObject oreTile = MonoSingleton<PoolManager>.inst.GetObject(oreName.ToString());
                        oreTile.transform.parent = myTransform;
                        oreTile.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0, 4) * 90);
                        oreTile.transform.localPosition = new Vector3(x, y);
                        OreTileLogic oreTileLogic = oreTile.GetComponent<OreTileLogic>();
                        oreTileLogic.block = myTransform;
                        tileScript.oreTileLogic = oreTileLogic;
                    }
                }

                if (x == 8)
                {
                    yield return null;
                }
            }
        }
    }

    void GenerateMap()
    {
        m_solidMap = new int[CellSize * CellSize];

        for (int j = 0; j < CellSize; j++)
        {
            for (int i = 0; i < CellSize; i++)
            {
                // The fixed seed plus the world position keeps the noise continuous across
                // neighbouring cells, so only the ±0.05 jitter differs between runs.
                float seed = 500;
                float xval = i + myTransform.position.x;
                float yval = j + myTransform.position.y;
                float val = Mathf.PerlinNoise(xval * 0.05f + seed, yval * 0.1f + seed) + Random.Range(-0.05f, 0.05f);
                // Above 0.6 gives stone (2), above 0.35 gives dirt (1), and anything else is empty
                // (0); for example, 0.5 gives dirt.
                if (val > 0.35f)
                {
                    if (val > 0.6)
                    {
                        m_solidMap[j * CellSize + i] = 2;
                    }
                    else
                    {
                        m_solidMap[j * CellSize + i] = 1;
                    }
                }
                else
                {
                    m_solidMap[j * CellSize + i] = 0;
                }
            }
        }
    }

    GameObject GetTile(TileName tileName, int level)
    {
        // Takes a pooled tile and initialises it again, replacing its old health and links.
        GameObject foreTile = MonoSingleton<PoolManager>.inst.GetObject("Tile");
        Tile tileScript = foreTile.GetComponent<Tile>();
        TileProperty tileProperty = MonoSingleton<LoadData>.inst.GetTileProperty(1, tileName);
        tileScript.InitTile(tileProperty,level);
        return foreTile;
    }
}
