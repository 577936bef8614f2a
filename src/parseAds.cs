/*
 * Serializable record of an ad's name, link, icon texture and assigned button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class parseAds
{
	public string name;
	public string link;
	public Texture2D image;
	[Space(10)]
	public Button assingedButton;
}
