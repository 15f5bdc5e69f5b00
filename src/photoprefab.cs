/*
 * Sets up one photo entry when spawned. In normal use it copies the current webcam frame, writes
 * it as a PNG to persistent storage under the current photo count, reloads it and shows it. While
 * saved photos are being rebuilt, it instead reads the file numbered by the reload counter. Each
 * entry grows the shared list height by 163 and stacks itself using Info.photoposition.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System.IO;
using System;


public class photoprefab : MonoBehaviour {
	public Text photoname;
	public RawImage thisprefab;
	/// <summary>
	/// Taken when the component is created, so the label shows the creation time, for reloaded
	/// photos as well as new ones.
	/// </summary>
	DateTime currenttime = System.DateTime.Now;
	public int thisnumber;
	public Texture2D texture1;

	void Awake(){		
			Info.photodisplayerlength+=163;
			// Read before photoscript increments loadingupnumber after Instantiate returns, so
			// reloaded entries read files 1, 2, 3 in order.
			thisnumber=photoscript.loadingupnumber;
			if(Info.hasloadedup){
				texture1 = new Texture2D(Info.webcamTexture.width, Info.webcamTexture.height);
				texture1.SetPixels(Info.webcamTexture.GetPixels());
				texture1.Apply();
				File.WriteAllBytes( Application.persistentDataPath+"/Complicatedimagingfile"+photoscript.numberofphotos, texture1.EncodeToPNG());
				texture1.LoadImage(File.ReadAllBytes(Application.persistentDataPath+"/Complicatedimagingfile"+photoscript.numberofphotos));
				thisprefab.texture=texture1;
			}
			else{
				texture1 = new Texture2D(Info.webcamTexture.width, Info.webcamTexture.height);
				texture1.LoadImage(File.ReadAllBytes(Application.persistentDataPath+"/Complicatedimagingfile"+thisnumber));
				thisprefab.texture=texture1;
			}
			photoname.text=currenttime.ToString();
		if (photoscript.numberofphotos<4){
			// The first three photos are spaced 60 apart and later ones 120 apart.
			thisprefab.transform.position=new Vector2(797,Info.photoposition+200);
			Info.photoposition+=60;
		}
		else{
			thisprefab.transform.position=new Vector2(797,Info.photoposition+200);
			Info.photoposition+=120;
		}
	}
}
