/*
 * Labels a button with Info.personaltitles at an index read from PDAchat at construction.
 */
using UnityEngine;
using UnityEngine.UI;

public class Connectbutton : MonoBehaviour {
	public Text thistext;
	public int thisbuttonnumber = PDAchat.numberofdatabuttons;
	void Start () {
		thistext.text = Info.personaltitles[thisbuttonnumber];
	}
	
	void Update () {
	
	}
}
