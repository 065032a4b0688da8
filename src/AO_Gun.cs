/*
 * Gives static access to the three gun entries in AO_GameMain.gunList and drives their visuals.
 * Each entry is a five-slot array filled by AO_Load: barrel, fire effect, animated plane,
 * single-gun glow and triple-gun glow. ShowMoreGun and HideMoreGun switch the scene between
 * triple-gun and single-gun mode, which also swaps the gun seat base. Awake stores the instance,
 * which the static firing methods need in order to schedule hide calls.
 */
using UnityEngine;
using PokerCommon.Music;

public class AO_Gun : MonoBehaviour
{
	//-----------------log-----------------
	private const string TAG = "AO_Gun ";
	//--------------------------------------

	private static AO_Gun self;

	void Awake()
	{
		// Only PlayGunFireAnim uses this instance, for Invoke, so Awake must run before any gun
		// fires.
		self = this;
	}

	public static GameObject GetGun(int index)
	{
		return AO_GameMain.self.gunList[index][0];
	}

	public static GameObject GetFireEff(int index)
	{
		return AO_GameMain.self.gunList[index][1];
	}
	
	public static GameObject GetFireAnim(int index)
	{	
		return AO_GameMain.self.gunList[index][2];
	}

	/// <summary>
	/// Rotates the barrel around Y to the given whole-degree angle.
	/// </summary>
	public static void SetGunAngle(int index, int angle)
	{
		Vector3 euA = new Vector3();
		euA.x = 0;
		euA.y = angle;
		euA.z = 0;
		GetGun(index).transform.localEulerAngles = euA;
	}

	public static void PlayGunFireAnim(int index)
	{
		Animation ani = GetFireAnim(index).GetComponent<Animation>();
		ani.playAutomatically = true;
		// The plane's Animation must contain a clip named "Take 001".
		ani.Play("Take 001");


		GetFireEff(index).SetActive(true);
		// The method name is built from the index, so only guns 0 to 2 have a matching hide
		// method. The effect is hidden after 0.1 seconds.
		self.Invoke("HideGunFireAnim" + index, 0.1f);
	}

	public void HideGunFireAnim0()
	{
		GetFireEff(0).SetActive(false);
	}

	public void HideGunFireAnim1()
	{
		GetFireEff(1).SetActive(false);
	}

	public void HideGunFireAnim2()
	{
		GetFireEff(2).SetActive(false);
	}

	/// <summary>
	/// 可以三联发
	/// </summary>
	public static void ShowMoreGun()
	{
		//隐藏火花
		//云层上的枪火花
		//炮座显示可以3联
		for (int i = 0; i < AO_GameMain.self.gunList.Count; i++)
		{
			//炮
			AO_GameMain.self.gunList[i][0].SetActive(true);
			//火花
			AO_GameMain.self.gunList[i][3].SetActive(false);
			//云层的炮火花
			AO_GameMain.self.gunList[i][4].SetActive(true);
		}

		// Switches the seat to the triple-gun base.
		AO_GameMain.self.gunSeat.transform.FindChild("gunBase_1").gameObject.SetActive(false);
		AO_GameMain.self.gunSeat.transform.FindChild("gunBase_2").gameObject.SetActive(true);
	}

	/// <summary>
	/// 只能单枪发
	/// </summary>
	public static void HideMoreGun()
	{
		//显示火花
		//云层上的枪火花
		//炮座显示可以单枪
		for (int i = 0; i < AO_GameMain.self.gunList.Count; i++)
		{
			// Gun 0 stays visible and shows its single-gun glow; guns 1 and 2 are hidden.
			if (i == 0)
			{
				AO_GameMain.self.gunList[i][3].SetActive(true);
			}
			else
			{
				AO_GameMain.self.gunList[i][0].SetActive(false);
			}
			AO_GameMain.self.gunList[i][4].SetActive(false);
		}

		AO_GameMain.self.gunSeat.transform.FindChild("gunBase_1").gameObject.SetActive(true);
		AO_GameMain.self.gunSeat.transform.FindChild("gunBase_2").gameObject.SetActive(false);
	}

	public static void Clear()
	{
		// Drops the static reference when the game ends.
		self = null;
	}
}
