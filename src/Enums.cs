/*
 * Enumerations shared by the game. A default-initialised value of any of them is its first member,
 * so a default DifficultyEnum is NORMAL.
 */
namespace PelveVio.Classes
{
	public enum WindowModeEnum
	{
		WINDOWED, BORDERLESS_FULLSCREEN, FULLSCREEN
	}
	public enum DifficultyEnum
	{
		NORMAL, HARD, EASY
	}
	public enum ShooterEnum
	{
		FOE, PLAYER1, PLAYER2, PLAYER3
	}
	public enum MeteorEnum
	{
		BIG, MEDIUM, SMALL
	}

	public enum AIEnum
	{
		SNIPING, SURROUNDING, CHARGING, RANDOM, FOLLOWING, BOSS, NONE
	}
	public enum ColorEnum
	{
		RED, GREEN, BLUE, VIOLET
	}
}
