/*
 * Holds an ore level and gold amount in fields that default to private.
 */
using UnityEngine;

public class OreProperty
{
int level;
int gold;
}
