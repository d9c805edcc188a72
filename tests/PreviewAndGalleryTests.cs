/*
 * Checks the foot preview and the gallery. The preview test saves picks as preferences and expects
 * the preview scene to restore each one. It also expects the share hint after a delay that is
 * shorter when arriving from the gallery. The gallery tests write picture files into a folder,
 * then check the listing order, the preview panel and sharing through Android intent calls
 * recorded in the host log. They also check how escape and the back and quit menus close panels
 * and pick the scene to leave to.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PreviewAndGalleryTests : GameTest {
	static readonly Color[] Colors = { new Color (1, 0, 0), new Color (0, 1, 0), new Color (0, 0, 1) };
	/// <summary>
	/// This folder's name matches the product name set in the constructor, and the gallery lists
	/// pictures written here.
	/// </summary>
	static readonly string Folder = "/mnt/sdcard/DCIM/GalleryTest/";

	public PreviewAndGalleryTests () {
		// Each test starts with an empty folder, and Dispose removes it afterwards.
		Host.SetProduct ("GalleryTest", "com.example.gallery.test", "Example Game Studio");
		if (Directory.Exists (Folder))
			Directory.Delete (Folder, true);
		Directory.CreateDirectory (Folder);
	}

	public override void Dispose () {
		Directory.Delete (Folder, true);
		base.Dispose ();
	}

	/// <summary>The foot preview scene: nails, rings, anklets and stickers, one of each saved in the test.</summary>
	static void Preview () {
		FootPreviewStartUp preview = Put ("Preview", 0, 20).AddComponent<FootPreviewStartUp> ();
		// Only the unsuffixed objects get saved keys in the test, so their "1" counterparts stay
		// empty.
		preview.Nails = new [] { Sprite ("FirstNail", 0, 3, 1, null), Sprite ("SecondNail", 2, 3, 1, null) };
		preview.NailColors = Colors;
		preview.FingerRings = new [] { Sprite ("ToeRing", 0, 2, 1, null), Sprite ("ToeRing1", 2, 2, 1, null) };
		preview.Rings = Sprites ("ring");
		preview.FootNecksObj = new [] { Sprite ("Ankle", 0, 0, 1, null), Sprite ("Ankle1", 2, 0, 1, null) };
		preview.FootNecks = Sprites ("anklet");
		preview.FootStickers = new [] { Sprite ("Heel", 0, -1, 1, null), Sprite ("Heel1", 2, -1, 1, null) };
		preview.Stickers = Sprites ("sticker");
		preview.ToActivate = new [] { Put ("ShareHint", 0, 5, null, false) };
		preview.Timer = 3;
	}

	static string Shown (string name) {
		return Find (name).GetComponent<SpriteRenderer> ().sprite?.name;
	}

	[Fact]
	public void PreviewShowsWhatWasSavedAndItsButtonsAfterTheirDelay () {
		PlayerPrefs.SetInt (Const.NAIL_COLOR + "FirstNail", 2);
		PlayerPrefs.SetInt (Const.FOOT_RING + "ToeRing", 1);
		PlayerPrefs.SetInt (Const.FOOT_NECK + "Ankle", 0);
		PlayerPrefs.SetInt (Const.FOOT_STICKER + "Heel", 2);
		Boot ();
		Open (Const.PREVIEW_SCENE, Preview);
		Assert.Equal (Colors [2], Find ("FirstNail").GetComponent<SpriteRenderer> ().color);
		Assert.Equal (new Color (1, 1, 1, 1), Find ("SecondNail").GetComponent<SpriteRenderer> ().color);
		// Saved indexes 1, 0 and 2 select ring1, anklet0 and sticker2. Objects without a key keep
		// no sprite.
		Assert.Equal (new [] { "ring1", null, "anklet0", null, "sticker2", null }, new [] { Shown ("ToeRing"), Shown ("ToeRing1"), Shown ("Ankle"), Shown ("Ankle1"), Shown ("Heel"), Shown ("Heel1") });
		// With the 3-second timer, the hint is hidden at 2.9 seconds and shown at 3.1.
		Host.Seconds (2.9f);
		Assert.False (Find ("ShareHint").activeSelf);
		Host.Seconds (0.2f);
		Assert.True (Find ("ShareHint").activeSelf);

		// Arriving from the gallery, the hint appears between 0.1 and 0.25 seconds, and
		// LOADED_GALERY is reset to 0.
		PlayerPrefs.SetInt (Const.LOADED_GALERY, 1);
		Open (Const.PREVIEW_SCENE, Preview);
		Host.Seconds (0.1f);
		Assert.False (Find ("ShareHint").activeSelf);
		Host.Seconds (0.15f);
		Assert.True (Find ("ShareHint").activeSelf);
		Assert.Equal (0, Pref (Const.LOADED_GALERY));
	}

	/// <summary>The gallery scene: the gallery's content, preview and share, and its back and quit menus.</summary>
	static void Gallery () {
		Transform t = Scenes.Obj ("GalleryCanvas").transform;
		GalleryManager gallery = t.gameObject.AddComponent<GalleryManager> ();
		gallery.content = Scenes.Obj ("Content", t).transform;
		// The template button sits under an inactive parent, so it stays hidden.
		gallery.imagePrefab = Scenes.Btn ("Picture", Scenes.Obj ("Prefabs", t, false).transform, null).gameObject;
		gallery.previewPanel = Scenes.Obj ("PreviewPanel", t, false);
		gallery.selectedImage = Scenes.Obj ("SelectedImage", gallery.previewPanel.transform);
		gallery.selectedImage.AddComponent<Image> ();
		gallery.scaleFactor = 1;
		UiGalery ui = t.gameObject.AddComponent<UiGalery> ();
		ui.QuitMenu = Scenes.Obj ("QuitMenu", t, false);
		ui.BackMenu = Scenes.Obj ("BackMenu", t, false);
		ui.BackButton = Scenes.Btn ("BackButton", t, ui.OnBackPress).gameObject;
		ui.PreviewPanel = gallery.previewPanel;
		ui.CrossBtn = Scenes.Btn ("CrossPromotionButton", t, null);
		Scenes.Btn ("QuitButton", t, ui.OnQuitButtnPress);
		Scenes.Btn ("QuitYes", ui.QuitMenu.transform, ui.OnQuitYesPress);
		Scenes.Btn ("QuitNo", ui.QuitMenu.transform, ui.OnQuitNoPress);
		Scenes.Btn ("BackYes", ui.BackMenu.transform, ui.OnBackYesPress);
		Scenes.Btn ("BackNo", ui.BackMenu.transform, ui.OnBackNoPress);
		Scenes.Btn ("ShareButton", gallery.previewPanel.transform, gallery.ShareImage);
		Scenes.Btn ("ClosePreview", gallery.previewPanel.transform, ui.OnPreviewPress);
	}

	[Fact]
	public void GalleryListsPicturesNewestFirstPreviewsAndSharesThem () {
		// The files are written oldest, newest, middle. The listing is expected as newest, middle,
		// oldest, indexes 1, 2, 0. The last byte of each file is its index, so the textures can be
		// told apart.
		string[] names = { "old.png", "newest.png", "middle.png" };
		int[] hoursAgo = { 3, 1, 2 };
		for (int i = 0; i < 3; i++) {
			File.WriteAllBytes (Folder + names [i], new byte[] { 137, 80, 78, 71, (byte)i });
			File.SetLastWriteTime (Folder + names [i], DateTime.Now.AddHours (-hoursAgo [i]));
		}
		foreach (string extra in new [] { "SUBJECT", "TITLE", "TEXT", "STREAM" })
			Host.Answer ("android.content.Intent", "EXTRA_" + extra, a => extra.ToLower ());
		Boot ();
		Open (Const.GALERY_SCENE, Gallery);
		Host.Frame ();
		// Opening the gallery hides the cross-promotion button and shows the banner.
		Assert.False (Find ("CrossPromotionButton").activeSelf);
		Assert.Equal ("AdMob banner show", Banner ());
		Transform content = Find ("Content").transform;
		Assert.Equal (3, content.childCount);
		int[] newestFirst = { 1, 2, 0 };
		for (int i = 0; i < 3; i++)
			Assert.Equal (new byte[] { 137, 80, 78, 71, (byte)newestFirst [i] }, Host.Bytes (content.GetChild (i).GetComponent<Image> ().sprite.texture));

		// Clicking the second entry, middle.png, opens the preview with that same sprite.
		Host.Click (content.GetChild (1).GetComponent<Button> ());
		Assert.True (Find ("PreviewPanel").activeSelf);
		Assert.Same (content.GetChild (1).GetComponent<Image> ().sprite, Find ("SelectedImage").GetComponent<Image> ().sprite);
		// Sharing logs the subject, the file name as title and the text, and finishes with
		// startActivity. It adds no stream extra until the file check below answers true.
		Click ("ShareButton");
		Assert.True (Logged ("android.content.Intent.putExtra(subject, " + Const.SHARE_IMAGE_SUBJECT + ")"));
		Assert.True (Logged ("android.content.Intent.putExtra(title, middle.png)"));
		Assert.True (Logged ("android.content.Intent.putExtra(text, " + Const.SHARE_IMAGE_TEXT + ")"));
		Assert.False (Logged ("android.content.Intent.putExtra(stream, null)"));
		Assert.Equal ("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", Host.Log [Host.Log.Count - 1]);
		Host.Answer ("java.io.File", "exists", a => true);
		Click ("ShareButton");
		Assert.True (Logged ("android.content.Intent.putExtra(stream, null)"));
	}

	[Fact]
	public void AnEmptyFolderGivesNoButtonsAndEscapeClosesQuitBackPreviewInOrder () {
		Boot ();
		Open (Const.GALERY_SCENE, Gallery);
		// An empty folder gives no entries.
		Assert.Equal (0, Find ("Content").transform.childCount);
		// With nothing open, escape opens the back menu.
		Key ();
		Assert.True (Find ("BackMenu").activeSelf);
		Click ("QuitButton");
		Find ("PreviewPanel").SetActive (true);
		// With quit, back and preview all open, each escape closes one, in this order.
		string[] order = { "QuitMenu", "BackMenu", "PreviewPanel" };
		foreach (string panel in order) {
			Key ();
			Assert.False (Find (panel).activeSelf);
		}
		Key ();
		Assert.True (Find ("BackMenu").activeSelf);
		Click ("BackNo");
		Assert.False (Find ("BackMenu").activeSelf);
		Click ("QuitButton");
		Click ("QuitNo");
		Assert.False (Find ("QuitMenu").activeSelf);
		Click ("QuitButton");
		Click ("QuitYes");
		Host.Frame ();
		Assert.Equal (Const.START_SCENE, Scene ());

		// With LOADED_GALERY_PLAY at 1, confirming back goes to the start scene.
		PlayerPrefs.SetInt (Const.LOADED_GALERY_PLAY, 1);
		Open (Const.GALERY_SCENE, Gallery);
		Click ("BackButton");
		Click ("BackYes");
		Host.Frame ();
		Assert.Equal (Const.START_SCENE, Scene ());
		PlayerPrefs.SetInt (Const.LOADED_GALERY_PLAY, 0);
		Open (Const.GALERY_SCENE, Gallery);
		Click ("BackButton");
		Click ("BackYes");
		// With the flag at 0, confirming back hides the banner, goes to the preview scene and sets
		// LOADED_GALERY to 1.
		Assert.Equal ("AdMob banner hide", Banner ());
		Host.Frame ();
		Assert.Equal (Const.PREVIEW_SCENE, Scene ());
		Assert.Equal (1, Pref (Const.LOADED_GALERY));
	}
}
