/*
 * On click, hides every listed GUI object and the scene parent, shows the loading label, then
 * loads the demo scene.
 */
using System.Collections.Generic;
using IAPC.Android.Core;
using IAPC.Android.Util;
using UnityEngine;

public class DemoButton : MonoBehaviour
{	    
	public GameObject sceneParent;
	public GameObject loadingLabel;
	
	public List<GameObject> gui = new List<GameObject>();
	
    void OnClick()
    {
        foreach(GameObject g in gui)
		{
			g.SetActive(false);	
		}
		
		sceneParent.SetActive(false);
		loadingLabel.SetActive(true);
        Application.LoadLevel("Demo Scene");
    }
}
