/*
 * Button handler: plays a click, swaps the game track for the cave track, then fades to
 * levelToLoad.
 */
using UnityEngine;

public class LoadShop : MonoBehaviour
{
	public SceneFader sceneFader;

	public string levelToLoad = "Shop_Remake2";

	public void LoadingShop()
	{
		FindObjectOfType<AudioManager>().Play("Button_Sound");
		FindObjectOfType<AudioManager>().StopSound("gametrack");
		FindObjectOfType<AudioManager>().Play("cave");
		sceneFader.FadeTo(levelToLoad);
	}
}
