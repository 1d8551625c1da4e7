/*
 * Fields shared by the four unit stat types, parsed from config rows.
 */
using UnityEngine;

[System.Serializable]
public class UnitProperyBase
{
	public string code;
	public int level;
	public int price;
	public string spriteName;
    public PriceType priceType;
}
