/*
 * Per-level tile data; LoadData builds one per tile row. Copy overwrites this instance and returns
 * it.
 */
using UnityEngine;

public class TileProperty
{
    public TileName tileName;
    public int level;
    public float durable=1;     //耐久，kg/s 可硬度

    public TileProperty Copy(TileProperty property)
    {
        this.tileName = property.tileName;
        this.level = property.level;
        this.durable = property.durable;
        return this;
    }
}
