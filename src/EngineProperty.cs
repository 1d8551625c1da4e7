/*
 * Engine stats, force and heat, filled from Engine rows by LoadData.
 */
using UnityEngine;

[System.Serializable]
public class EngineProperty : UnitProperyBase
{
	public int force;
	public int heat;
}
