/*
 * On wake, publishes itself as self and hides the loading screen if it is still showing.
 */
using UnityEngine;

public class GameLogo_Root : MonoBehaviour
{
    private const string TAG = "GameLogo_Root ";

    public static GameLogo_Root self;

    void Awake()
    {
        self = this;
        bool isLoad = UI_Loading.IsLoading();
        Debug.Log("GameLogo_Root isLoading=" + isLoad);
        if (isLoad)
        {
            UI_Loading.HideLoading();
        }
    }
}
