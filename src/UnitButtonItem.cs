/*
 * Binding model for a unit build button. Three EZData properties hold the unit sprite name, the
 * back sprite name and whether the back sprite is visible. Each is wrapped by a plain getter and
 * setter that read and write the bound value.
 */
using UnityEngine;
using EZData;

public class UnitButtonItem : Context
{
	private readonly Property<string> _privateUnitSpriteNameProperty = new Property<string>();
	public Property<string> UnitSpriteNameProperty
	{
		get { return _privateUnitSpriteNameProperty; }
	}
	public string UnitSpriteName
	{
		get { return UnitSpriteNameProperty.GetValue(); }
		set { UnitSpriteNameProperty.SetValue(value);}
	}

	private readonly Property<string> _privateUnitSpriteBackNameProperty = new Property<string>();
	public Property<string> UnitSpriteBackNameProperty
	{
		get { return _privateUnitSpriteBackNameProperty; }
	}
	public string UnitSpriteBackName
	{
		get { return UnitSpriteBackNameProperty.GetValue(); }
		set { UnitSpriteBackNameProperty.SetValue(value);}
	}

	private readonly Property<bool> _privateVisibleUnitBackProperty = new Property<bool>();
	public Property<bool> VisibleUnitBackProperty
	{
		get { return _privateVisibleUnitBackProperty; }
	}
	/// <summary>
	/// MoveUnitIcon sets this to false before its switch and to true only for Engine and Laser.
	/// </summary>
	public bool VisibleUnitBack
	{
		get { return VisibleUnitBackProperty.GetValue(); }
		set { VisibleUnitBackProperty.SetValue(value);}
	}

}
