/*
 * Drill stats, damage and heat, filled from Drill rows by LoadData.
 */
using UnityEngine;

[System.Serializable]
public class DrillProperty : UnitProperyBase
{
    public int damage;
    public int heat;
}
