/*
 * Declares plain enumerations for prices, units, fonts, debris, ores, tile layers and tutorial
 * steps, each numbered by default from zero.
 */
using UnityEngine;

public enum PriceType
{
	gold,
	diamond
}
public enum UnitNames
{
	DrillHead,
	Engine,
	Fridge,
	Laser
}
public enum fonts
{
	Bitsumishi,
	Impact,
	OCR_A_Extended
}
public enum GoldDebris
{
	GoldDebris01,
	GoldDebris02
}
public enum OresNames
{
	Ore01,
	Ore02,
	Ore03
}
public enum TileType
{
	Tile,
	TileBack
}
/// <summary>
/// Values run from none as 0 to over as 13.
/// </summary>
public enum TutorialSteps
{
	none,
	step_welcome,
	step_playGame,
	step_pressArrowBtn,
	step_showHeat,
	step_showGold,
	step_showGoldWait,
	step_buildUnit,
	step_clickBuildBtn,
	step_pauseBtn,
	step_closePause,
	step_waitForOver,
	step_over,
	over
}
