/*
 * Drives the home menu. Start loads the mute flag and saved balance from PlayerPrefs, shows the
 * balance, plays or stops looping music and picks the mute button sprite. The static mute value is
 * read by the other scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeManager : SingletonMono<HomeManager> 
{
	int money;
	public static int mute = 0;

	public GameObject btnmute;
	public Text lbMoney;
	public GameObject cover;

	// Use this for initialization
	void Start () 
	{
		cover.SetActive(false);
		mute = PlayerPrefs.GetInt("mute",0);
		money = PlayerPrefs.GetInt("money",500);
		lbMoney.text = money+"";
		if (mute == 1)
		{
			GetComponent<AudioSource>().Stop();
		}
		else
		{
			GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().loop = true;
		}
		if (mute == 0)
		{
			btnmute.GetComponent<Image>().sprite = Resources.Load("Sprites/sound",typeof(Sprite)) as Sprite;
		}
		else
		{
			
			btnmute.GetComponent<Image>().sprite = Resources.Load("Sprites/mute",typeof(Sprite)) as Sprite;
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowCover()
	{
		cover.SetActive(true);
	}

	public void PlayMusic()
	{
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
	}
	
	public void StopMusic()
	{
		GetComponent<AudioSource>().Stop();
	}

	public void QuitGame()
	{
		Application.Quit();
	}


	/// <summary>
	/// Re-reads the saved balance so amounts saved by GameManager are counted, then adds 1000,
	/// saves it and hides the cover.
	/// </summary>
	public void Agree()
	{
		money = PlayerPrefs.GetInt("money",500);
		money+=1000;
		PlayerPrefs.SetInt("money",money);
		lbMoney.text = money+"";
		cover.SetActive(false);
	}

	public void Remind()
	{
		cover.SetActive(false);
	}

	public void Cancel()
	{
		cover.SetActive(false);
	}

}
