/*
 * Declares binding, messenger and tile-naming enums, tile flip and rotation flags, and an
 * interface for rebuilding objects tied to a sprite collection.
 */
using UnityEngine;

public enum NguiBindingInitialValue
{
	TakeFromModel,
	TakeFromView
}
public enum NguiBindingDirection
{
	TwoWay,
	ModelToViewOnly,
	ViewToModelOnly
}
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}
public enum TileDebris
{
	DirtDebris,
	IceDebris,
	StoneDebris,
	TempleDebris
}
public enum TileName
{
	Dirt,
	HardIce,
	Ice,
	Stone,
	TempleBlock
}

public enum TileBackName
{
	DirtBack,
	IceBack,
	StoneBack,
	TempleBack
}

[System.FlagsAttribute]
public enum tk2dTileFlags
{
	None  = 0,
	/// <summary>
	/// Flags sit in bits 24 to 26, so FlipX|Rot90 equals 83886080.
	/// </summary>
	FlipX = (1 << 24),
	FlipY = (1 << 25),
	Rot90 = (1 << 26),
}

namespace tk2dRuntime
{
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
