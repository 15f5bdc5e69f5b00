/*
 * Process-wide static state that the other scripts read and write directly, with no instance
 * needed: the shared webcam texture, counters for inventories and photo layout, and flags that
 * mark one-time setup as done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Info : MonoBehaviour { 
	public static float windowsopen;
	public static int currentwindow=0;
	public static int numberofinventorys=0;
	public static int beaconnumber;
	public static bool hasloadedup=false;
	public static int hasloadedupbefore=0;
	public static bool isfirstinventory=false;
	public static WebCamTexture webcamTexture;
	public static int whichbeaconnumber=0;
	/// <summary>
	/// Vertical position for the next photo. Each photo entry's Awake places itself 200 above this
	/// value and then advances it.
	/// </summary>
	public static float photoposition=193;
	/// <summary>
	/// Grows by 163 for each photo entry and sets the height of the photo list.
	/// </summary>
	public static int photodisplayerlength=0;
	public static Texture2D phototexture;
	public static bool hasping=false;
	public static bool hasdata=false;
	public static bool hasphoto=false;
	public static List<Texture2D> photos = new List<Texture2D>(); 
	public static List<GeoPoint> GPSlist= new List<GeoPoint>();
	public static string code;
	public static bool hassetupcamera=false;
	public static List<string> personal=new List<string>();
	public static List<string> personaltitles=new List<string>();
	public static bool hasconnect=true;
	public static bool hassetupinventory;
	public static bool hassetupphotos=false;
	public static bool hassetuppings=false;
	public static int beacons=0;
	public static bool hasresetpages=true;
}
