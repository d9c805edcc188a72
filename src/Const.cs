/*
 * Shared static strings read by other scripts: scene names, effect and object names, other lookup
 * keys, and the text used when sharing an image.
 */
using UnityEngine;

public class Const : MonoBehaviour {
	public static string START_SCENE = "StartScene";

	public static string FOOT_WASH = "FootWashScene";
	public static string SMELLY_FOOT = "SmellyFootScene";
	public static string PEDICURE = "PedicureScene";
	public static string FISH_SPA = "FishSpaScene";
	public static string ESSENTITAL_OILS = "EssentialOilsScene";
	public static string FOOT_MASSAGE = "FootMassageScene";
	public static string FOOT_DECORATION = "FootDecorationScene";

	/// <summary>
	/// AdvertisementManager compares the active scene's name against this value with case-sensitive
	/// Equals, so it must match the scene name exactly.
	/// </summary>
	public static string CHOOSE_LVL = "ChooseLevelScene";

	public static string GALERY_SCENE = "GaleryScene";
	public static string PREVIEW_SCENE = "FootPreviewScene";

	public static string DESTROY_END_EFFECT = "Destructor";

	public static string FISH_SPA_END_EFFECT_DISABLE = "Fish_Spa_End_Effect";
	public static string FISH_SPA_BACK_EFFECT = "FishSpaBack";

	public static string ESSENTIAL_OIL_BACK_EFFECT = "EssentialOilBack";

	public static string MUSIC = "Music";
	public static string SOUND = "Sound";

	public static string NAIL_COLOR = "NailColor";
	public static string FOOT_RING = "FootRing";
	public static string FOOT_NECK = "FootNeck";
	public static string FOOT_STICKER = "FootSticker";

	public static string COLOR_RING_NECK = "ColorRingNeck";

	public static string LEVEL_UNLOCKED = "LevelUnloced";

	public static string STICKER_SELECT = "StickerSelect";

	public static string NEW_GAME = "NewGame";

	public static string LOADED_GALERY = "LoadedGaleryFrom";
	public static string LOADED_GALERY_PLAY = "LoadedGaleryPlay";

	/// <summary>
	/// This value is read from Application.productName when the class is first used, so it is not a
	/// fixed literal.
	/// </summary>
	public static string SHARE_IMAGE_SUBJECT = Application.productName;
	public static string SHARE_IMAGE_TEXT = "Can you believe that these are the feet that I have performed pedicure on using Foot Clean And Care game? You can do it too, just download for free.";

	public static string DONE_WITH_TOOL = "DoneWithTool";
}
