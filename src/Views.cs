/*
 * Registers every view builder under the name it is loaded by, and supplies the small helpers that
 * all builders use. Node makes a named, tagged object under an optional parent. Add, Label,
 * Sprite, Button and HoldButton each build on the one before, adding one component or setting.
 * Plain gives views with no builder of their own a single background sprite.
 */
using UnityEngine;

// The views: every prefab path the scripts load and the two scenes, built in code with just the objects,
// tags, components, links and buttons that the scripts use. Art is blank: sprite names only.
public class Views
{
	/// <summary>
	/// The keys are the scene names and the paths that the menu code passes to Resources.Load, such
	/// as Menus/VersusMenu. Views without a builder of their own map to a lambda around Plain or
	/// MatchViews.PurchaseDialog with the view's name.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes ["MainMenuScene"] = MenuViews.MainMenuScene;
		Engine.scenes ["Football_Match"] = MatchViews.MatchScene;
		Engine.prefabs ["Menus/MainMenu"] = MenuViews.MainMenu;
		Engine.prefabs ["Menus/TeamSelectMenu"] = MenuViews.TeamSelectMenu;
		Engine.prefabs ["Menus/SelectionMenu"] = MenuViews.SelectionMenu;
		Engine.prefabs ["Menus/StadiumSelectMenu"] = MenuViews.StadiumSelectMenu;
		Engine.prefabs ["Menus/VersusMenu"] = MenuViews.VersusMenu;
		Engine.prefabs ["Menus/PlayerAchievementsMenu"] = MenuViews.PlayerAchievementsMenu;
		Engine.prefabs ["Menus/KnockoutLevelsMenu"] = MenuViews.KnockoutLevelsMenu;
		Engine.prefabs ["Menus/TournamentLevelsMenu"] = MenuViews.TournamentLevelsMenu;
		Engine.prefabs ["Menus/MapSelectionMenu"] = MenuViews.MapSelectionMenu;
		Engine.prefabs ["Menus/CountrySelectionMenu"] = MenuViews.CountrySelectionMenu;
		Engine.prefabs ["Menus/StoreMenu"] = () => Plain ("StoreMenu");
		Engine.prefabs ["Menus/VictoryMenu"] = () => Plain ("VictoryMenu");
		Engine.prefabs ["SubMenus/SettingsMenu"] = MenuViews.SettingsMenu;
		Engine.prefabs ["SubMenus/AlertDialog"] = MenuViews.AlertDialog;
		Engine.prefabs ["SubMenus/CoinsAlertDialog"] = MenuViews.CoinsAlertDialog;
		Engine.prefabs ["SubMenus/TutorialMenu"] = () => Plain ("TutorialMenu");
		Engine.prefabs ["SubMenus/LoadingMenu"] = () => Plain ("LoadingMenu");
		Engine.prefabs ["SubMenus/AchievementDialog"] = () => Plain ("AchievementDialog");
		Engine.prefabs ["SubMenus/Toast"] = MenuViews.Toast;
		Engine.prefabs ["SubMenus/RateUsDialog"] = MenuViews.RateUsDialog;
		Engine.prefabs ["SubMenus/PauseMenu"] = MatchViews.PauseMenu;
		Engine.prefabs ["SubMenus/SummaryMenu"] = MatchViews.SummaryMenu;
		Engine.prefabs ["SubMenus/MatchEndMenu_Quick"] = MatchViews.MatchEndMenu_Quick;
		Engine.prefabs ["SubMenus/MatchEndMenu_Knockout"] = MatchViews.MatchEndMenu_Knockout;
		Engine.prefabs ["SubMenus/MatchEndMenu_Tournament"] = MatchViews.MatchEndMenu_Tournament;
		Engine.prefabs ["SubMenus/UnlimitedEnergyDialog"] = () => MatchViews.PurchaseDialog ("UnlimitedEnergyDialog");
		Engine.prefabs ["SubMenus/PerfectSnatchDialog"] = () => MatchViews.PurchaseDialog ("PerfectSnatchDialog");
	}

	public static GameObject Node (string name, GameObject parent, string tag = "Untagged")
	{
		GameObject node = new GameObject (name);
		// Unity accepts only tags defined in the project, and the default Untagged always exists.
		// A null parent leaves the object at the scene root.
		node.tag = tag;
		if (parent) {
			node.transform.parent = parent.transform;
		}
		return node;
	}

	public static T Add<T> (GameObject parent, string name, string tag = "Untagged") where T : Component, new()
	{
		// The component goes on a fresh, active object, so Unity runs its Awake here, before the
		// caller has set any of its fields.
		return Node (name, parent, tag).AddComponent<T> ();
	}

	public static UILabel Label (GameObject parent, string name)
	{
		return Add<UILabel> (parent, name);
	}

	public static UISprite Sprite (GameObject parent, string name, string spriteName = "")
	{
		UISprite sprite = Add<UISprite> (parent, name);
		sprite.spriteName = spriteName;
		return sprite;
	}

	// a button is a sprite whose click calls its handler
	public static GameObject Button (GameObject parent, string name, System.Action onClick, string spriteName = "")
	{
		UISprite sprite = Sprite (parent, name, spriteName);
		UIButton button = sprite.gameObject.AddComponent<UIButton> ();
		// All three states use the same sprite name, so the look does not change on hover or
		// press.
		button.normalSprite = button.hoverSprite = button.pressedSprite = spriteName;
		button.onClick = onClick;
		// This returns the GameObject, not the UIButton, so callers can hang lock icons inside it
		// or take its UISprite.
		return sprite.gameObject;
	}

	// a button held down: one handler as it is pressed, one as it is let go
	public static GameObject HoldButton (GameObject parent, string name, System.Action pressed, System.Action released, string spriteName = "")
	{
		// There is no click handler; the press and release handlers alone drive this button.
		GameObject button = Button (parent, name, null, spriteName);
		button.GetComponent<UIButton> ().onPress = pressed;
		button.GetComponent<UIButton> ().onRelease = released;
		return button;
	}

	// a view whose script is not in the game: a blank picture of its name
	public static GameObject Plain (string name)
	{
		GameObject root = Node (name, null);
		// The background sprite takes the view's name as its sprite name.
		Sprite (root, "Background", name);
		return root;
	}
}
