/*
 * Plain holder for a lava level and heat value.
 */
using UnityEngine;

public class LavaProperty
{
public int level;
public int heat;
}
