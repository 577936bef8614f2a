using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the downloaded ad icons for the whole run, so that a later visit to the menu reuses them.
/// </summary>
public class imageContainer
{
	public static imageContainer instance = new imageContainer();
	public static bool jsonDownloaded;
	public static bool iconsLoaded;
	public List<Sprite> images = new List<Sprite>();
}
