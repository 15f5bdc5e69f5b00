/*
 * Runs the camera page. It starts the single shared WebCamTexture once, rebuilds saved photo
 * entries on the first frame of a returning launch, and takes new photos by spawning photo prefabs
 * whose Awake does the capture and file write. The photo count is written to PlayerPrefs every
 * frame, so the next launch reloads that many files.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class photoscript : MonoBehaviour {
	public GameObject mainhud;
	public Scrollbar scroller;
	public RawImage rawimage;
	public Canvas thiscanvas;
	public GameObject photosdisplay;
	/// <summary>
	/// loadingupnumber starts at 1 and is read by each reloaded prefab's Awake before Update
	/// advances it.
	/// </summary>
	public static int numberofphotos,loadingupnumber=1;
	public GameObject camtexture, photo;
	public Texture2D texture;
	void Start () {
		if (!Info.hassetupcamera){
			Info.webcamTexture = new WebCamTexture();
			rawimage.material.mainTexture = Info.webcamTexture;
			Info.webcamTexture.Play();
			Info.hassetupcamera=true;
		}
		Info.photos.Clear();
		texture = new Texture2D (Info.webcamTexture.width, Info.webcamTexture.height);
	}
	void Update () {
		// This runs once, on a returning launch. Each Instantiate runs the prefab's Awake before
		// loadingupnumber is incremented.
		if (!Info.hassetupphotos && Info.hasloadedupbefore==1){
			numberofphotos=PlayerPrefs.GetInt("pictures");
			for (int i=0;i<numberofphotos;i++){
				scroller.value=0;
				Instantiate(photo, photosdisplay.transform);
				loadingupnumber++;
			}
			Info.hassetupphotos=true;
		}
		PlayerPrefs.SetInt("pictures",numberofphotos);
		photosdisplay.GetComponent<RectTransform>().sizeDelta = new Vector2 (370, Info.photodisplayerlength);
		Info.hasphoto=true;
		if(thiscanvas.enabled){
			// The live preview makes a new texture each frame, but only while the camera canvas is
			// shown, and destroys the last frame's.
			Destroy (texture);
			texture = new Texture2D (Info.webcamTexture.width, Info.webcamTexture.height);
			texture.SetPixels (Info.webcamTexture.GetPixels ());
			texture.Apply ();
			rawimage.texture=texture;
		}
	}

	public void takepicture(){
		scroller.value=0;
		// The count rises before the spawn because the prefab names its file with numberofphotos,
		// so the first photo taken becomes file 1.
		numberofphotos++;
		Instantiate(photo, photosdisplay.transform);
	}
}
