/*
 * Draws a text block in the top-left corner listing the CPU, memory, GPU, the game's screen size,
 * refresh rate, device details and PlatformAPI phone info. Update rebuilds the string every frame
 * and OnGUI draws it.
 */
using UnityEngine;

public class ShowSystemInfo : MonoBehaviour
{
	private string systemInfoLabel;
	void OnGUI ()
	{
		GUI.Label (new Rect (10, 10, 300, 300), this.systemInfoLabel);
	}
// Update is called once per frame
	void Update ()
	{
		systemInfoLabel = " CPU型号：" + SystemInfo.processorType + "\n (" + SystemInfo.processorCount + " cores核心数, " +
				SystemInfo.systemMemorySize + "MB RAM内存)" + "\n " + "\n 显卡型号：" + SystemInfo.graphicsDeviceName + "\n " +
				Happy_BuYu.GlobalVO.BY_GlobalData.w_Screen + "x" + Happy_BuYu.GlobalVO.BY_GlobalData.h_Screen + " @" + Screen.currentResolution.refreshRate +" (" + SystemInfo.graphicsMemorySize + "MB VRAM显存)" +
				"\ndeviceName=" + SystemInfo.deviceName + "\ndeviceModel=" + SystemInfo.deviceModel + "\ndeviceType=" + SystemInfo.deviceType + "\n" + PlatformAPI.GetPhoneInfo();
		}
}
