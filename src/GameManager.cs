/*
 * Runs one table of a six-symbol dice game. Xoc clears the previous round and tweens `up` to
 * `mo`'s position; when that tween completes, XocXong rolls three dice and allows opening. Before
 * opening, AddMoneyCard stakes chips on the chosen symbol, deducting them from yourMoney and
 * totalling them per symbol in dadanh. Mo tweens `up` back, and KiemTra pays matched symbols and
 * moves losing chips onto `mo`. The balance is written to the PlayerPrefs key "money" on every
 * change, and sounds follow the static HomeManager.mute flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : SingletonMono<GameManager>
{
  

	/// <summary>
	/// Its local position is the shaking tween's target for up, and losing chips are reparented
	/// under it at its children named "anchor" plus the symbol value.
	/// </summary>
	public GameObject mo;
	public GameObject up;
	public GameObject btnXoc;
	public GameObject btnMo;
	public GameObject xingau1;
	public GameObject xingau2;
	public GameObject xingau3;
	public GameObject bau;
	public GameObject cua;
	public GameObject tom;
	public GameObject ca;
	public GameObject ga;
	public GameObject nai;
	/// <summary>
	/// Shows tongtien after each accepted bet; reset to "0" on each shake.
	/// </summary>
	public Text lbTotalScore;
	public Text lbMoney;
	public GameObject thongbao;
	public GameObject bartien;
	public GameObject luatchoi;

	[HideInInspector]
	public int menhGiaDangDanh = 0;
	/// <summary>
	/// Dice face sprite per symbol value; SetHinhChoXiNgau indexes it with each roll from 1 to 6,
	/// so each of those values is expected to be a key.
	/// </summary>
	Dictionary<int,Sprite> hinh;
	public Dictionary<int,GameObject> tien;
	/// <summary>
	/// Stake per symbol value for the current round: AddMoneyCard adds to it, KiemTra reads it and
	/// Xoc empties it.
	/// </summary>
	public Dictionary<int,int> dadanh;
	public int kq1, kq2, kq3;
	/// <summary>
	/// chuaxoc is true from Start until Xoc and again once the opening tween completes; dangcho is
	/// true from Xoc until that point.
	/// </summary>
	public bool chuaxoc = false;
	public bool dangcho;
	/// <summary>
	/// Set only after the shaking tween finishes and the dice are rolled, and cleared after one
	/// settlement, so Mo pays out at most once per shake.
	/// </summary>
	bool canOpen;

	Vector3 up_ori_pos;

	public AudioClip open_sound;
	public AudioClip dice_sound;

	int DAYLEFT = 7;

	[HideInInspector]
	public GameObject curChoice = null;
	[HideInInspector]
	public GameObject curCover = null;
	
	[HideInInspector]
	public int tongtien = 0;
	public int loaidangdanh = 0;
	

	public int money = -1;
	public int yourMoney = 500;

	public int NgayBuild = 3;
	public int ThangBuild = 12;
	public int NamBuild = 2015;



	List<GameObject> listObj;
	Vector3 bartien_ori_pos;

	bool isShowBartien = false;

	// nha cai chon con khong ra trong soVong lan xoc toi
	int koLoai = 0;
	/// <summary>
	/// Counts down by one per roll; while above zero, rolls avoid koLoai, and zero turns this off.
	/// </summary>
	int soVong = 0;

	private string AD_INTERSTITIAL_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string AD_UNI_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public static AdMobPlugin admod = null;

	// Use this for initialization
	void Start () 
	{


		if (HomeManager.mute == 1)
		{
			GetComponent<AudioSource>().Stop();
		}
		else
		{
			GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().loop = true;
		}

		listObj = new List<GameObject>();
		// Rest positions recorded so PlayAnimMo and PlayAnimHideBarTien can tween back to them.
		up_ori_pos = up.transform.localPosition;

		bartien_ori_pos = bartien.transform.localPosition;
     
		tien = new Dictionary<int,GameObject> ();

		dadanh = new Dictionary<int,int>();
		

		hinh = new Dictionary<int, Sprite> ();

		// Each resource is bound to a symbol value here; the dice rely on this map, not on the
		// order of the resource names.
		hinh.Add ((int)Loai.Bau, Resources.Load ("Sprites/1",typeof(Sprite)) as Sprite);
		hinh.Add ((int)Loai.Ca, Resources.Load ("Sprites/2",typeof(Sprite)) as Sprite);
		hinh.Add ((int)Loai.Cua, Resources.Load ("Sprites/3",typeof(Sprite)) as Sprite);
		hinh.Add ((int)Loai.Ga, Resources.Load ("Sprites/4",typeof(Sprite)) as Sprite);
		hinh.Add ((int)Loai.Nai, Resources.Load ("Sprites/5",typeof(Sprite)) as Sprite);
		hinh.Add ((int)Loai.Tom, Resources.Load ("Sprites/6",typeof(Sprite)) as Sprite);

		 // A saved balance of 10 or less restarts at 500, so 8 becomes 500; a missing key also
		 // yields 500.
		 yourMoney = PlayerPrefs.GetInt ("money", 500);
		if (yourMoney <= 10)
		{
			yourMoney = 500;
		}

		// Fills the dice faces before the first shake; soVong is still 0, so no symbol is avoided.
		RandomXiNgau ();

		ShowMoney (yourMoney);

		chuaxoc = true;

		menhGiaDangDanh = 0;

	 
		StartCoroutine (ShowMessageNhanXocDeBatDau ());


		// admod is static, so the banner is created only on the first Start; later loads of this
		// scene reuse it but still request a new ad and interstitial.
		if (admod == null){
			
			admod = GetComponent<AdMobPlugin>();
			admod.CreateBanner (AD_UNI_KEY, AdMobPlugin.AdSize.SMART_BANNER, true, AD_INTERSTITIAL_KEY, false);
		}
		admod.RequestAd ();


		// ShowInterstitial unsubscribes itself, so each subscription made here shows at most one
		// interstitial.
		AdMobPlugin.InterstitialLoaded += ShowInterstitial;

		admod.RequestInterstitial ();

	}

	public void ShowBannerAdvertisement()
	{
		admod.ShowBanner();
	}
	public void ShowInterstitial() {
		admod.ShowInterstitial();
		AdMobPlugin.InterstitialLoaded -= ShowInterstitial;
	}

	void OnEnable() {
		AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
	}
	
	void OnDisable() {
		AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
	}
	
	void HandleInterstitialLoaded() {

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

	public void PlayOpenSound()
	{
		if (HomeManager.mute == 0)
		{
			 
			AudioSource.PlayClipAtPoint(open_sound,Vector3.zero);
		}
	}

	public void PlayDiceSound()
	{
		if (HomeManager.mute == 0)
		{
			AudioSource.PlayClipAtPoint(dice_sound,Vector3.zero);
		}
	}




	///CÁC HÀM XỬ LÍ 


	/// <summary>
	/// On tap xoc button
	/// </summary>
	public void Xoc()
	{
		PlayDiceSound();

		lbTotalScore.text = "0";
		canOpen = false;
		chuaxoc = false;
		dangcho = true;
		// The previous round's stakes were already settled by KiemTra, so they are dropped here
		// along with their chips.
		dadanh.Clear ();
		ClearBoard();
		// Play animation xoc
		PlayAnimXoc ();
		btnMo.SetActive (true);
		btnXoc.SetActive (false);
	}


	public void PlayAnimShowBarTien()
	{
		// The guard keeps repeated calls from restarting the 0.2 s tween; the bar slides to
		// btnXoc's local position and later back to its recorded rest position.
		if (!isShowBartien)
		{
			isShowBartien = true;
			
			iTween.MoveTo(bartien,iTween.Hash("position",btnXoc.transform.localPosition,"easetype",iTween.EaseType.easeInSine,"time",0.2f,"islocal",true));
		}
		
	}

	public void PlayAnimHideBarTien()
	{
		if (isShowBartien)
		{
			isShowBartien = false;
			
			iTween.MoveTo(bartien,iTween.Hash("position",bartien_ori_pos,"easetype",iTween.EaseType.easeInSine,"time",0.2f,"islocal",true));
		}
		
	}

	void PlayAnimXoc()
	{
		iTween.MoveTo(up, iTween.Hash ("position", mo.transform.localPosition,  "easetype", iTween.EaseType.easeInSine, "time", 0.2f, "oncomplete", "XocXong", "oncompletetarget", gameObject, "islocal", true));
	}
		

	/// <summary>
	/// Called by name from the shaking tween's oncomplete.
	/// </summary>
	void XocXong(){
		// Random ket qua
        RandomXiNgau();
        canOpen = true;
	}

	void Update () 
	{
		// On Android, the Back key (reported as Escape) returns to the "Home" scene.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Escape)) {
				Application.LoadLevel("Home");
			}
		}
	}

	public void Mo()
	{
		// A Mo before the roll finishes, or a second Mo in the same round, does nothing.
		if (canOpen == true)
		{
			PlayOpenSound();

			tongtien = 0;
			loaidangdanh = 0;
			curChoice = null;

			btnMo.SetActive (false);
			btnXoc.SetActive (true);
			// Play animation mo
			PlayAnimMo ();

			// Settles at once, while the opening tween is still running.
			KiemTra();
			menhGiaDangDanh = 0;


			canOpen = false;
		}
	}

	void PlayAnimMo()
	{
		iTween.MoveTo(up, iTween.Hash ("position", up_ori_pos,  "easetype", iTween.EaseType.easeOutSine, "time", 0.2f, "oncomplete", "ModiaXong", "oncompletetarget", gameObject, "islocal", true));
	}

	/// <summary>
	/// Called by name from the opening tween's oncomplete.
	/// </summary>
	public void ModiaXong(){
		chuaxoc = true;
		dangcho = false;
	}

	/// <summary>
	/// The Ko methods choose the symbol to avoid; Next1Vong and Next2Vong choose how many following
	/// rolls avoid it.
	/// </summary>
	public void KoBau()
	{
		koLoai = (int)Loai.Bau;
	}

	public void KoCua()
	{
		koLoai = (int)Loai.Cua;
	}

	public void KoTom()
	{
		koLoai = (int)Loai.Tom;
	}

	public void KoCa()
	{
		koLoai = (int)Loai.Ca;
	}

	public void KoGa()
	{
		koLoai = (int)Loai.Ga;
	}

	public void KoNai()
	{
		koLoai = (int)Loai.Nai;
	}

	public void Next1Vong()
	{
		soVong = 1;
	}

	public void Next2Vong()
	{
		soVong = 2;
	}

	public void CancelRule()
	{
		luatchoi.SetActive (false);
	}

	/// <summary>
	/// chon ket qua cho anh thien
	/// </summary>
	public void RandomXiNgau()
	{
		// Random.Range with int bounds excludes the upper bound, so each die is 1 to 6.
		kq1 = Random.Range (1, 7);
		kq2 = Random.Range (1, 7);
		kq3 = Random.Range (1, 7);
		// Example: after KoCua and Next2Vong, the next two rolls redraw any die equal to the Cua
		// value, and the third roll is unrestricted. A koLoai of 0 never matches a roll.
		if (soVong > 0)
		{
			soVong--;
			while (kq1 == koLoai) kq1 = Random.Range (1, 7);
			while (kq2 == koLoai) kq2 = Random.Range (1, 7);
			while (kq3 == koLoai) kq3 = Random.Range (1, 7);
		}

		SetHinhChoXiNgau (xingau2, kq2);
		SetHinhChoXiNgau (xingau1, kq1);
		SetHinhChoXiNgau (xingau3, kq3);
	}


	/// <summary>
	/// play animation nha cai tra tien
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="tien">Tien.</param>
	void PlayAnimNhaCaiTraTien(Transform parent,int tien)
	{
		GameObject clone = null;
		

		for (int i = 0 ; i < parent.childCount ; i++)
		{

			if(parent.GetChild(i).tag == "Postage")
			{
				clone = parent.GetChild(i).gameObject;
				break;
			}
		}

		GameObject res = Resources.Load ("Prefabs/tien", typeof(GameObject)) as GameObject;

		if (clone == null)
		{
			clone = Instantiate(res,Vector3.zero,Quaternion.identity) as GameObject;
			clone.tag = "Postage";
			clone.transform.parent = parent;
			clone.name = "tien1";
			clone.transform.localScale = Vector3.one;
			clone.transform.localPosition = new Vector3(0,226,0);
			clone.GetComponent<SortingOrder>().sortingOrder = 11;

			iTween.MoveTo(clone,iTween.Hash("position",new Vector3(0,2,0),"easetype",iTween.EaseType.easeOutSine,"time",0.4f,"islocal",true));
		}
	
		// An empty label counts as 0; otherwise the text is parsed as an int.
		if (string.IsNullOrEmpty(clone.transform.FindChild("money").GetComponent<Text>().text))
		{
			clone.transform.FindChild("money").GetComponent<Text>().text = tien+""; 
		}
		else
		{
			int tmp = int.Parse(clone.transform.FindChild("money").GetComponent<Text>().text);
			
			clone.transform.FindChild("money").GetComponent<Text>().text = tmp+tien+""; 
		}




	}

	/// <summary>
	/// Reparenting under mo takes the chip out of the symbol, so ClearBoard's per-symbol loops miss
	/// it, and listObj tracks it for deletion instead.
	/// </summary>
	void PlayAnimNhaCaiThuTien(GameObject clone,int id)
	{
		clone.transform.parent = mo.transform;
		Vector3 p = mo.transform.FindChild("anchor"+id).localPosition;

		listObj.Add(clone);

		iTween.MoveTo(clone,iTween.Hash("position",p,"easetype",iTween.EaseType.easeOutSine,"time",0.4f,"islocal",true));
		
	}

	/// <summary>
	/// nha cai: tinh tien  va tra tien cho nguoi choi
	/// </summary>
	void KiemTra()
	{
		if (curCover != null)
		{
			Destroy(curCover);
		}
		

		// A value of -1 means that die matched no stake; the collection checks below compare
		// against these.
		int trung1 = -1;
		int trung2 = -1;
		int trung3 = -1;

		if (dadanh.ContainsKey(kq1))
		{

			// The first matching die returns the stake plus an equal win, because AddMoneyCard
			// already deducted the stake.
			yourMoney+=dadanh[kq1]*2;
			trung1 = kq1;

			if (trung1 == (int)Loai.Bau)
			{
				PlayAnimNhaCaiTraTien(bau.transform,dadanh[kq1]);
			}
			else if (trung1 == (int)Loai.Ca)
			{
				PlayAnimNhaCaiTraTien(ca.transform,dadanh[kq1]);
			}	
			else if (trung1 == (int)Loai.Cua)
			{
				PlayAnimNhaCaiTraTien(cua.transform,dadanh[kq1]);
			}	
			else if (trung1 == (int)Loai.Ga)
			{
				PlayAnimNhaCaiTraTien(ga.transform,dadanh[kq1]);
			}	
			else if (trung1 == (int)Loai.Nai)
			{
				PlayAnimNhaCaiTraTien(nai.transform,dadanh[kq1]);
			}
			else if (trung1 == (int)Loai.Tom)
			{
				PlayAnimNhaCaiTraTien(tom.transform,dadanh[kq1]);
			}	
		}	

		if (dadanh.ContainsKey(kq2))
		{
			// A die repeating an already paid symbol adds the stake only once more. With 10 staked
			// on one symbol, one matching die pays 20, two pay 30 and three pay 40.
			yourMoney+=dadanh[kq2]*(kq2 == kq1 ? 1 : 2);
			trung2 = kq2;

			if (trung2 == (int)Loai.Bau)
			{
				PlayAnimNhaCaiTraTien(bau.transform,dadanh[kq2]);
			}
			else if (trung2 == (int)Loai.Ca)
			{
				PlayAnimNhaCaiTraTien(ca.transform,dadanh[kq2]);
			}	
			else if (trung2 == (int)Loai.Cua)
			{
				PlayAnimNhaCaiTraTien(cua.transform,dadanh[kq2]);
			}	
			else if (trung2 == (int)Loai.Ga)
			{
				PlayAnimNhaCaiTraTien(ga.transform,dadanh[kq2]);
			}	
			else if (trung2 == (int)Loai.Nai)
			{
				PlayAnimNhaCaiTraTien(nai.transform,dadanh[kq2]);
			}
			else if (trung2 == (int)Loai.Tom)
			{
				PlayAnimNhaCaiTraTien(tom.transform,dadanh[kq2]);
			}	

		}


		if (dadanh.ContainsKey(kq3))
		{
			// The third die is compared with both earlier dice, so a symbol that was already paid
			// gets 1x here.
			yourMoney+=dadanh[kq3]*(kq3 == kq1 || kq3 == kq2 ? 1 : 2);
			trung3 = kq3;

			if (trung3 == (int)Loai.Bau)
			{
				PlayAnimNhaCaiTraTien(bau.transform,dadanh[kq3]);
			}
			else if (trung3 == (int)Loai.Ca)
			{
				PlayAnimNhaCaiTraTien(ca.transform,dadanh[kq3]);
			}	
			else if (trung3 == (int)Loai.Cua)
			{
				PlayAnimNhaCaiTraTien(cua.transform,dadanh[kq3]);
			}	
			else if (trung3 == (int)Loai.Ga)
			{
				PlayAnimNhaCaiTraTien(ga.transform,dadanh[kq3]);
			}	
			else if (trung3 == (int)Loai.Nai)
			{
				PlayAnimNhaCaiTraTien(nai.transform,dadanh[kq3]);
			}
			else if (trung3 == (int)Loai.Tom)
			{
				PlayAnimNhaCaiTraTien(tom.transform,dadanh[kq3]);
			}	

		}

		// anim nhà cái thu tiền của phế
		if (trung1 != (int)Loai.Bau && trung2 != (int)Loai.Bau && trung3 != (int)Loai.Bau)
		{
          
            // Only symbols that no die showed and that hold a chip named "tien" have it collected;
            // symbols without a chip are skipped.
            if (bau.transform.FindChild("tien") != null)
			{
				PlayAnimNhaCaiThuTien(bau.transform.FindChild("tien").gameObject,(int)Loai.Bau);

              
			}
			
		}

		if (trung1 != (int)Loai.Ca && trung2 != (int)Loai.Ca && trung3 != (int)Loai.Ca)
		{
          
			if (ca.transform.FindChild ("tien") != null)
			{
				PlayAnimNhaCaiThuTien(ca.transform.FindChild ("tien").gameObject,(int)Loai.Ca);
                
			}
		}

		if (trung1 != (int)Loai.Cua && trung2 != (int)Loai.Cua && trung3 != (int)Loai.Cua)
		{

			if (cua.transform.FindChild("tien") != null)
			{
				PlayAnimNhaCaiThuTien(cua.transform.FindChild("tien").gameObject,(int)Loai.Cua);
                
			}
		}

		if (trung1 != (int)Loai.Ga && trung2 != (int)Loai.Ga && trung3 != (int)Loai.Ga)
		{

			if (ga.transform.FindChild("tien") != null)
			{
				PlayAnimNhaCaiThuTien(ga.transform.FindChild("tien").gameObject,(int)Loai.Ga);
                
			}
		}

		if (trung1 != (int)Loai.Nai && trung2 != (int)Loai.Nai && trung3 != (int)Loai.Nai)
		{

			if (nai.transform.FindChild("tien") != null)
			{
				PlayAnimNhaCaiThuTien(nai.transform.FindChild("tien").gameObject,(int)Loai.Nai);
                
			}
		}

		if (trung1 != (int)Loai.Tom && trung2 != (int)Loai.Tom && trung3 != (int)Loai.Tom)
		{

			if (tom.transform.FindChild("tien") != null)
			{
				PlayAnimNhaCaiThuTien(tom.transform.FindChild("tien").gameObject,(int)Loai.Tom);
                
			}
		}

		// Displays and saves the settled balance.
		ShowMoney(yourMoney);
	}

	/// <summary>
	/// Clears the board.
	/// </summary>
	void ClearBoard()
	{
		// Destroy is deferred to the end of the frame, so childCount does not change while these
		// loops run and every child, payout chips included, is reached.
		for (int i = 0 ; i < bau.transform.childCount ; i ++)
		{
			Destroy(bau.transform.GetChild(i).gameObject);
		}

		for (int i = 0 ; i < cua.transform.childCount ; i ++)
		{
			Destroy(cua.transform.GetChild(i).gameObject);
		}

		
		for (int i = 0 ; i < tom.transform.childCount ; i ++)
		{
			Destroy(tom.transform.GetChild(i).gameObject);
		}

		for (int i = 0 ; i < ca.transform.childCount ; i ++)
		{
			Destroy(ca.transform.GetChild(i).gameObject);
		}

		for (int i = 0 ; i < ga.transform.childCount ; i ++)
		{
			Destroy(ga.transform.GetChild(i).gameObject);
		}

		for (int i = 0 ; i < nai.transform.childCount ; i ++)
		{
			Destroy(nai.transform.GetChild(i).gameObject);
		}


		for (int i = 0 ; i < listObj.Count ; i++)
		{
			// The null check skips entries Unity has already destroyed.
			if(listObj[i]!= null)
			{
				Destroy(listObj[i]);
			}
		}

		listObj.Clear();



	}

	/// <summary>
	/// Sets index hinh cua xi ngau.
	/// </summary>
	/// <param name="xingau">Xingau.</param>
	/// <param name="index">Index.</param>
	void SetHinhChoXiNgau(GameObject xingau,int index)
	{
		xingau.GetComponent<Image> ().sprite = hinh [index];

	}

	/// <summary>
	/// Each message coroutine shows thongbao for a fixed time and then hides it. Overlapping calls
	/// share the one panel, so an earlier coroutine can hide a later message.
	/// </summary>
	public IEnumerator ShowMessageBanKhongDuTien()
	{
		thongbao.gameObject.SetActive(true);
		
		thongbao.transform.FindChild ("text").GetComponent<Text> ().text = "Bạn không đủ tiền";
		
		yield return new WaitForSeconds(1.5f);
		
		thongbao.gameObject.SetActive(false);
	}

	public IEnumerator ShowMessageNhanXocDeBatDau()
	{
		thongbao.gameObject.SetActive(true);
		thongbao.transform.FindChild ("text").GetComponent<Text> ().text = "Nhấn xốc để bắt đầu";
		
		yield return new WaitForSeconds(1.5f);
		
		thongbao.gameObject.SetActive(false);
	}

	public IEnumerator ShowMessageVuotQuaSoLuong()
	{
		thongbao.gameObject.SetActive(true);
		
		thongbao.transform.FindChild ("text").GetComponent<Text> ().text = "Đã cược tối đa";
		
		yield return new WaitForSeconds(2f);
		thongbao.gameObject.SetActive(false);
	}

	public void ShowMoney(int sotien)
	{
		// Every display also saves the balance, so bets and payouts persist after leaving the
		// scene.
		lbMoney.text = sotien+"";
		PlayerPrefs.SetInt("money",sotien);
	}

	/// <summary>
	/// Stakes menhGiaDangDanh on curChoice under symbol loaidangdanh, and does nothing without
	/// curChoice. On any rejection tongtien is reduced by menhGiaDangDanh; on success it is only
	/// shown.
	/// </summary>
	public void AddMoneyCard()
	{
		
			if (curChoice != null)
			{
				// A balance below the denomination rejects the bet with a message; an exactly
				// equal balance is accepted and leaves 0.
				if (yourMoney < menhGiaDangDanh)
				{
					tongtien -= menhGiaDangDanh;
					StartCoroutine(ShowMessageBanKhongDuTien());
					return;
				}
				// The chip must be named "tien", because KiemTra and this method find it by that
				// name.
				if (curChoice.transform.FindChild("tien") == null)
				{
					
					// Bets are refused once tongtien exceeds 80, for example at 81, while 80 still
					// passes.
					if (tongtien > 80){
						StartCoroutine(ShowMessageVuotQuaSoLuong());
						tongtien-=menhGiaDangDanh;
					}else{
					GameObject tmp = Resources.Load ("Prefabs/tien", typeof(GameObject)) as GameObject;
					GameObject clone = Instantiate (tmp, Vector3.zero, Quaternion.identity) as GameObject;
					
					clone.tag = "Money";
					clone.transform.parent = curChoice.transform;
					clone.name = "tien";
					clone.transform.localScale = Vector3.one;
					clone.transform.localPosition = new Vector3 (21.9f, -10.4f, 0);
					clone.transform.FindChild ("money").GetComponent<Text> ().text = menhGiaDangDanh + "";
					
					yourMoney -= menhGiaDangDanh;
					
					ShowMoney (yourMoney);
					
					// A new symbol starts a dadanh entry and repeat bets add to it, so the stake
					// in dadanh matches the chip label.
					if (!dadanh.ContainsKey (loaidangdanh))
					{
						dadanh.Add (loaidangdanh, menhGiaDangDanh);
					}
					else
					{
						dadanh [loaidangdanh] += menhGiaDangDanh;
					}
					
					clone.transform.FindChild ("money").GetComponent<Text> ().text = menhGiaDangDanh + "";

					lbTotalScore.text = tongtien+"";
					}
				}
				else
				{

					// The existing chip label is parsed and increased, but it is written back only
					// if the bet is accepted.
					int b = int.Parse (curChoice.transform.FindChild ("tien").FindChild ("money").GetComponent<Text> ().text);
				
					b += menhGiaDangDanh;
					
					if (tongtien > 80)
					{
						tongtien -= menhGiaDangDanh;
						StartCoroutine(ShowMessageVuotQuaSoLuong());
					}else{
						
						yourMoney -= menhGiaDangDanh;
						ShowMoney (yourMoney);
						if (!dadanh.ContainsKey (loaidangdanh))
						{
							dadanh.Add (loaidangdanh, menhGiaDangDanh);
						}
						else
						{
							dadanh [loaidangdanh] += menhGiaDangDanh;
						}
						curChoice.transform.FindChild ("tien").FindChild ("money").GetComponent<Text> ().text = b + "";
						
						lbTotalScore.text = tongtien+"";
					}
					
				}
			} 
		
	}


}
