/*
 * Laser stats, damage and heat, filled from Laser rows by LoadData.
 */
using UnityEngine;

[System.Serializable]
public class LaserProperty : UnitProperyBase
{
	public int damage;
	public int heat;
}
