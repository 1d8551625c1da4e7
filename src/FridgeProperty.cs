/*
 * Fridge stats, a cold value, filled from Fridge rows by LoadData.
 */
using UnityEngine;

[System.Serializable]
public class FridgeProperty : UnitProperyBase
{
	public int cold;
}
