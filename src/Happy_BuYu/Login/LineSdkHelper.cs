using UnityEngine;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// Native callbacks that SdkHelper does not handle itself. The web view's user-terms page
    /// answers the login panel ("btn_agree"), so the message goes to the login panel that is open.
    /// </summary>
    public class LineSdkHelper
    {
        private const string TAG = "LineSdkHelper ";

        public static void CallBack_Sdk(string methodName, int result, string[] infoStrArr)
        {
            CPrint.printString(TAG + "CallBack_Sdk() methodName=" + methodName + ",result=" + result);
            if (UI_LoginBase.self is UI_Login_Line)
            {
                UI_Login_Line.CallBack_Sdk(result, infoStrArr);
            }
            else if (UI_LoginBase.self is UI_Login_ObneNix)
            {
                UI_Login_ObneNix.CallBack_Sdk(result, infoStrArr);
            }
        }
    }
}
