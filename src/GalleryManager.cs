/*
 * Builds a thumbnail gallery from the image files in a DCIM folder named after
 * Application.productName. Start sets the static instance and calls LoadImagesToGallery, which
 * lists the files newest first and creates one button per file. Each button's picture is filled by
 * a LoadImageFromPath coroutine, and its click calls PreviewImage with that index. ShareImage
 * sends the selected file through an Android send intent. sortedFiles, instancesList and
 * selectedImg share one index space, so button i shows and shares file i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

public class GalleryManager : MonoBehaviour {

    public static GalleryManager instance;
    public Transform content;
    public GameObject imagePrefab;
    public GameObject previewPanel;
    public GameObject selectedImage;
    public float scaleFactor;

    private int selectedImg;
    Texture2D tex;
    List<GameObject> instancesList = new List<GameObject>();
    List<FileInfo> sortedFiles;
    GameObject btnInstance;
    string imageToSharePath;
    Sprite[] buttonSprites;

    string myFolderLocation;



    void Start()
    {
        myFolderLocation = "/mnt/sdcard/DCIM/" + Application.productName + "/";
        instance = this;
        LoadImagesToGallery();       

    }


    public void LoadImagesToGallery()
    {

        // Sorted by last write time ascending and then reversed, so the newest file gets index 0.
        sortedFiles = new DirectoryInfo(myFolderLocation).GetFiles()
           .OrderBy(f => f.LastWriteTime)
           .Reverse().ToList();

        buttonSprites = new Sprite[sortedFiles.Count];

        for (int i = 0; i < sortedFiles.Count; i++)
        {

            // Copy of the loop index, so each click listener and coroutine keeps its own value
            // instead of the loop's final one.
            int temp = i;
            btnInstance = Instantiate(imagePrefab, content);
            instancesList.Add(btnInstance);
            btnInstance.transform.localScale = Vector3.one;



            // Buttons without an Image get neither a thumbnail nor a click handler.
            if (btnInstance.GetComponent<Image>() != null)
            {
                StartCoroutine(LoadImageFromPath(temp));
                btnInstance.GetComponent<Button>().onClick.AddListener(() => {
                    PreviewImage(temp);                  
                });
            }

        }

    }

    void PreviewImage(int i)
    {

        // Records the index that ShareImage uses and shows the sprite already loaded for that
        // button in the preview panel.
        selectedImg = i;
        selectedImage.GetComponent<Image>().sprite = instancesList[i].gameObject.GetComponent<Image>().sprite;
        previewPanel.SetActive(true);
        imageToSharePath = sortedFiles[i].FullName;

    }


    /// <summary>
    /// Builds an ACTION_SEND intent for any image type, with a subject, the file name as title and
    /// a text. The file stream is attached only when the file exists; otherwise the intent goes out
    /// with the text alone. The intent is started from Unity's current activity.
    /// </summary>
    public void ShareImage()
    {
        string imagePath = sortedFiles[selectedImg].FullName;

        Debug.Log("Path: " + imagePath);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Const.SHARE_IMAGE_SUBJECT);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), sortedFiles[selectedImg].Name);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Const.SHARE_IMAGE_TEXT);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", imagePath);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
        bool fileExist = fileObject.Call<bool>("exists");

        Debug.Log("File exist : " + fileExist);

        if (fileExist)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        }

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }


    IEnumerator LoadImageFromPath(int imgNum)
    {
        string path = MakePath(sortedFiles[imgNum].FullName);
        WWW www = new WWW(path);
        yield return www;

        if (www != null)
        {
            Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.filterMode = FilterMode.Point;
            www.LoadImageIntoTexture(texture);
            texture.Compress(false);
            texture.Apply();
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, Screen.width * scaleFactor, Screen.height * scaleFactor), new Vector2(0, 0), 100, 0, SpriteMeshType.FullRect);
            instancesList[imgNum].GetComponent<Image>().sprite = sprite;
            texture = null;
            www = null;
        }


        // When the coroutine for the last index gets here, unused assets are unloaded and a
        // garbage collection is forced.
        if (imgNum == sortedFiles.Count - 1)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

    }

    public static string MakePath(string filePath)
    {
        return "file://" + filePath;
    }

}
