/*
 * Ore marker over a tile; Tile.DropOre spawns PrefabDropNames when that tile breaks.
 */
using System.Collections.Generic;
using UnityEngine;

public class OreTileLogic : MonoBehaviour
{
    public Transform block;
    public List<GoldDebris> PrefabDropNames;
    
}
