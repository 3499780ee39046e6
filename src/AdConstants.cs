/*
 * Holds the screen state that ad placement follows, in one static field shared by every caller; it
 * starts at the main menu.
 */
using UnityEngine;

public class AdConstants
{
	public enum States
	{
		OnMainMenu,
		OnMoreGames,
		OnPause,
		OnPlaying,
		OnGameOver,
		OnHalfSummaryMenu
	};

	public static States currentState = States.OnMainMenu;
}
