/*
 * Downloads a JSON list of ads and turns each entry under "buttons" into a clickable icon button
 * under parent that opens the entry's link. Awake starts the load coroutine. The JSON text is kept
 * in a static field and imageContainer.jsonDownloaded is set, so later instances reuse it without
 * another request. Icons come from persistent storage when present, otherwise from the web, and
 * are cached as sprites in imageContainer.instance.images by index. initialized turns true after
 * the last button, which LoadingFirstScene waits for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[Serializable]
public class parseJSON
{
	public string name;
	public string link;
	public Texture2D image;
	[Space(10)]
	public Button assingedButton;
}
public class JSON_D : MonoBehaviour
{
	public GameObject ourInterstitialAd;
	public Transform parent;
	public Button prefabButton;
	public List<parseJSON> someClass;
	string url = "https://files.example/local_ads.json?dl=1";
	[HideInInspector]
	[Space(10)]
	public Scrollbar horizontalScrollbar;
	[Space(10)]
	public float count;
	[Space(10)]
	public bool initialized;
	/// <summary>
	/// Static so the downloaded text outlives this instance and scene reloads.
	/// </summary>
	static string JsonContent = string.Empty;

	void Awake()
	{
		ShowAdIcons();
	}

	void Update()
	{

	}

	public void ShowAdIcons()
	{
		StartCoroutine(load());
	}

	IEnumerator load()
	{
		if (imageContainer.jsonDownloaded)
		{
			StartCoroutine(Processjson(JsonContent));
		}
		else
		{
			// With no network the coroutine ends here and initialized stays false.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Debug.Log("No Internet");
				yield break;
			}
			WWW www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				Debug.Log("Downloading Success");
				Debug.Log(www.text);
				JsonContent = www.text;
				StartCoroutine(Processjson(JsonContent));
				imageContainer.jsonDownloaded = true;
			}
			else
			{
				Debug.Log("Downloading Failed with error" + www.error);
			}
		}
	}

	IEnumerator Processjson(string jsonString)
	{
		JsonData jsonData = JsonMapper.ToObject(jsonString);
		// Number of entries, compared below with the cached sprite count.
		count = jsonData["buttons"].Count;
		// Guards against adding a second set of buttons if this runs again on the same instance.
		if (!initialized)
		{
			for (int i = 0; i < jsonData["buttons"].Count; i++)
			{
				parseJSON parsejson = new parseJSON();
				Debug.Log(Time.deltaTime);
				// Loads an icon only when the cache is short or this slot is null; with 3 entries
				// and 3 cached sprites, sprite i is reused without file or web access.
				if (imageContainer.instance.images.Count < count || imageContainer.instance.images[i] == null)
				{
					// The filename is appended directly to persistentDataPath, so it must carry
					// its own leading separator.
					if (File.Exists(Application.persistentDataPath + jsonData["buttons"][i]["filename"].ToString()))
					{
						print("Loading from the device" + Application.persistentDataPath);
						byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + jsonData["buttons"][i]["filename"].ToString());
						// 8x8 is only a starting size; LoadImage resizes the texture to the
						// decoded image.
						parsejson.image = new Texture2D(8, 8);
						parsejson.image.LoadImage(bytes);
					}
					else
					{
						WWW www = new WWW(jsonData["buttons"][i]["image"].ToString());
						// Waits for each image in turn, so icons arrive one by one over several
						// frames.
						yield return www;
						parsejson.image = www.texture;
						print("Downloading from the web");
						byte[] bytes = parsejson.image.EncodeToJPG();
						// The file is written only on success; the texture is still used either
						// way.
						if (string.IsNullOrEmpty(www.error))
						File.WriteAllBytes(Application.persistentDataPath + jsonData["buttons"][i]["filename"].ToString(), bytes);
					}
					// Add appends, so button i reads sprite i only while entries are processed in
					// order.
					imageContainer.instance.images.Add(Sprite.Create(parsejson.image, new Rect(0, 0, parsejson.image.width, parsejson.image.height), new Vector2(0, 0)));
				}
				parsejson.link = jsonData["buttons"][i]["link"].ToString();
				parsejson.assingedButton = Instantiate(prefabButton, parent);
				parsejson.assingedButton.image.sprite = imageContainer.instance.images[i];
				parsejson.assingedButton.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				parsejson.assingedButton.GetComponentInChildren<Text>().text = string.Empty;
				// parsejson is declared inside the loop, so each listener captures its own link.
				parsejson.assingedButton.onClick.AddListener(() => action(parsejson.link));
				someClass.Add(parsejson);
				if (!imageContainer.iconsLoaded)
				{
					imageContainer.iconsLoaded = true;
				}
				// With zero entries the loop never runs and initialized stays false.
				if (i == jsonData["buttons"].Count - 1)
				{
					initialized = true;
					print("Initialized.");
				}
				Debug.Log("Games Links" + parsejson.link);
			}
		}
	}

	public void action(string url)
	{
		print(url);
		Application.OpenURL(url);
	}

	void scroll()
	{
		if (initialized)
		{
			// Advances 0.002 per call and wraps to 0 near the end.
			if (horizontalScrollbar.value < 0.99)
			{
				horizontalScrollbar.value += 0.002f;
			}
			else
			{
				horizontalScrollbar.value = 0;
			}
		}
	}

	public void OnCross()
	{
		ourInterstitialAd.SetActive(false);
	}
}
