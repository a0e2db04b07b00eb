/*
 * Holds game-wide state in a plain class created on first use, not a component, so its values
 * outlive scene loads for as long as the app runs. It keeps coin counters, stage progress flags,
 * selected customization indices and item positions. It also holds the cross-promotion image, link
 * and status text that LoadImage fills and ShowImage reads.
 */
using UnityEngine;

public class GameManager
{

	public int CoinMaking = 0;
	public int CoinWrap = 0;
	public int CoinStamping = 0;
	public int CoinPack = 0;
	public int Boxing = 0;

	// Data From Server
	public Texture2D texture;
	/// <summary>
	/// Raw response text from the link request; it stays null until that request succeeds, and
	/// ShowImage opens it only if it parses as an http, https or market URI.
	/// </summary>
	public string link;
	/// <summary>
	/// Raw status text from the server; the promo card is shown only when this equals exactly the
	/// lowercase word true, with no extra whitespace.
	/// </summary>
	public string boolyesno;

	/// <summary>
	/// Set on the first read of Instance; the private constructor means every caller shares this
	/// one object.
	/// </summary>
	static GameManager instance;

	private GameManager()
	{
	}

	public static GameManager Instance
	{
		get
		{
			if(instance==null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}


	public bool b_FirstTimeGame=false;
	public bool b_IsFirstTime = false;
	public bool b_ratingDialogShown;

	public int Select_Packet = 1;

	///// For Dirt Level
	public bool b_OneDirtDone;
	public bool b_TwoDirtDone;
	public bool b_ThreeDirtDone;
	public bool b_FourDirtDone;
	public bool b_FiveDirtDone;
	public bool b_SixDirtDone;
	public bool b_DirstCompleted;

	//// For Tyre Level
	public bool b_SecondTyreDone;
	public bool b_ThirdTyreDone;
	public bool b_FirstTyreDone;
	public bool b_AllTyreDone;

	//// For Soap Level
	public bool b_SoapFirstPos;
	public bool b_SoapCompleted;
	public bool b_SoapUpdateStopper;

	//// For Water Level
	public bool b_WaterShowerDone;
	public bool b_WaterShowerFirst;
	public bool b_WaterCompleted;

	//// For Towel Level
	public bool b_TowelDone;
	public bool b_TowelCompleted;

	//// For Shiner Level
	public bool b_ShinerDone;
	public bool b_ShinerCompleted;

	//// For Crack Level
	public bool b_CrackFirstDone;
	public bool b_CrackSecondDone;
	public bool b_AllCrackDone;

	///// Exit Dialog
	public bool b_ExitDialogEnable;

	public bool b_BtnEnabled;

	public int i_SelectedSticker;
	public int i_SelectedAddon;
	public int i_SelectedLight;
	public int i_SelectedSmiley;
	public int i_SelectedBg;

	public float f_StickerX;
	public float f_StickerY;

	public float f_SmileyX;
	public float f_SmileyY;

	public float f_AddonX;
	public float f_AddonY;

	public Vector3 v_LastPosition = Vector3.zero;
	public Vector3 v_CurrentPosition = Vector3.zero;

	public float f_SoapDummyValue;

	public float f_ShowerDummyValue;

	/// <summary>
	/// Default selections used until other code overwrites them, for example truck 1 with colour 3.
	/// </summary>
	public int i_TruckNo = 1;
	public int i_TruckColorNo = 3;

	public int i_SelectedCar = 1;
	public int i_SelectedColor = 1;
	public int i_SelectedTyre = 1;

	public bool CoinStamp = true;

	public string s_DialogObjectName=string.Empty;

	public GameObject HandObject; /// Hand Pointer Object Used Every Where

	public bool isCarrotEnabled;
}
